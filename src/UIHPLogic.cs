/*
 * Drives the player HP bar from GameManager's HP rate. A drop sets the real fill at once and,
 * after CanYingBeginTime, drains the ghost bar down to it. A rise sets the add ghost at once,
 * spawns a heal effect and sound, and after the delay fills the real and ghost bars up to it. The
 * bar colour follows HP bands, and the boss bar appears once under the boss conditions.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
public class UIHPLogic : MonoBehaviour {

    private Image HPValue;
    private Image HPCanYing;
    //play血量残影速度
    public float CanYingSpeed = 20;
    public float CanYingBeginTime = 2;
    private bool isAttacked;

    private float lastRate;

    public GameObject BossXueTiao;
 
    private bool isHpAdd;

    private Image HPAddCanYing;
    public GameObject HealthBoxEffect;
    public Transform HealthBoxEffectPosition;
    public AudioClip BloodAddAudio;

    private int XueTiaoi = 0;

    public Color Level1Color;
    public Color Level2Color;

    private Color oriColor;
    
	void Start () {
        HPValue = transform.Find("HP/HPValue").GetComponent<Image>();
        HPCanYing = transform.Find("HP/HPCanYing").GetComponent<Image>();
        HPAddCanYing = transform.Find("HP/HPAddCanYing").GetComponent<Image>();

        // Starting from the current rate keeps the first frame from counting as a change.
        lastRate = GameManager.instance.GetHpRate();

        oriColor = HPValue.color;

        if (BossXueTiao == null)
        {
            BossXueTiao = transform.Find("BossHP").gameObject;
            BossXueTiao.SetActive(false);
        }
    }
	
	void Update () {
        float nowRate = GameManager.instance.GetHpRate();
        
        if (nowRate != lastRate)////当法线发生变化说明玩家的HP发生了改变
        {
            if (nowRate < lastRate)//玩家受到了攻击 要做一个残影
            {
                // HPCanYing keeps the old value here, so the lost part stays visible until the
                // drain starts.
                HPValue.fillAmount = nowRate;//真实的值
                HPAddCanYing.fillAmount = nowRate;
                StartCoroutine(StartCanYing());
            }
            else//HP增长
            {
                //很快速的增长Value
                HPAddCanYing.fillAmount = nowRate;
                StartCoroutine(StartAddCanYing());

                //出现血瓶特效 和音频
                GameObject healthEffect = Instantiate(HealthBoxEffect);
                healthEffect.transform.position = HealthBoxEffectPosition.position;
                AudioSource.PlayClipAtPoint(BloodAddAudio, HealthBoxEffectPosition.position);
                

            }
            //变色逻辑
            PlayerHPBianSe(nowRate);
            
        }

        if (isAttacked)
        {
            // With CanYingSpeed 20 the fill drops by 20 per second on a 0 to 1 scale, so a 0.5
            // loss drains in 0.025 seconds.
            HPCanYing.fillAmount -= Time.deltaTime * CanYingSpeed;
            if (HPCanYing.fillAmount <= nowRate)
            {
                isAttacked = false;
                HPCanYing.fillAmount = nowRate;
            }
            
        }

        if (isHpAdd)
        {
            float delta = Time.deltaTime * CanYingSpeed;
            HPValue.fillAmount += delta;
            HPCanYing.fillAmount += delta;
            // The target is the current rate, so a change during the catch-up becomes the new stop
            // point.
            if (HPValue.fillAmount >= nowRate)
            {
                isHpAdd = false;
                HPValue.fillAmount = nowRate;
                HPCanYing.fillAmount = nowRate;
            }
           
        }

        lastRate = nowRate;
        DetectAriseBossXueTiao();
	}

    IEnumerator StartCanYing()
    {
        yield return new WaitForSeconds(CanYingBeginTime);
        isAttacked = true;
    }

    IEnumerator StartAddCanYing()
    {
        yield return new WaitForSeconds(CanYingBeginTime);
        isHpAdd = true;
    }


    private void DetectAriseBossXueTiao()
    {
        if (GameManager.instance.isBoss)
        {
            // XueTiaoi makes this run only once, adding a single BossUIHPLogic to the boss bar.
            if (GameManager.instance.AllEnemyCount <= 0&&XueTiaoi<=0 &&GameManager.instance.isSomeBodyBeKilled)
            {
                XueTiaoi++;
                BossXueTiao.SetActive(true);
                BossXueTiao.AddComponent<BossUIHPLogic>();
            }
        }
    }


    private void PlayerHPBianSe(float nowRate)
    {

        // Above 0.6 the bar uses the original colour, above 0.3 up to 0.6 Level1Color, and 0.3 or
        // less Level2Color; e.g. 0.45 gives Level1Color.
        if (nowRate > 0.6f)
        {
            if (HPValue.color != oriColor)
            {
                HPValue.color = oriColor;
            }
        }
        else if (nowRate <= 0.6f && nowRate > 0.3f)
        {
            if (HPValue.color != Level1Color)
            {
                HPValue.color = Level1Color;
            }
        }
        else if (nowRate <= 0.3f)
        {
            if (HPValue.color != Level2Color)
            {
                HPValue.color = Level2Color;

            }
        }
    }

   
}
