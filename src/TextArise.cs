/*
 * Runs the tutorial intro text. Update types the target one character every fireTime seconds. Once
 * GameManager reports the intro skipped, it fades three images, notifies UINewHandIsOver, hides
 * the intro and turns on the monster generator and the UI. The first character typed after the
 * game begins turns the generator off, once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextArise : MonoBehaviour {

    private Text m_text;
    public string target = "骚年打了那么久的飞机，现在是你表现的时候了，是时候展现真正的技术了，Now Show Time!~";
    public float fireTime = 1.5f;
    private float m_timer;
    private int circyle;

    public float HideSpeed = 0.2f;
    public GameObject UI;

    private bool isHide;

    private GameObject MonsterGenerator;

    private int generatorOffCount = 0;
    void Awake()
    {
        m_text = GetComponent<Text>();
        // Authored text longer than one character replaces the default target. It is then cleared
        // so typing starts from empty.
        if (m_text.text.Length > 1)
        {
            target = m_text.text;
        }

        if (UI == null)
        {
            UI = GameObject.Find("VR Player for Google Cardboard/TankAI/HeadPart/GunBase/Main Camera/UI");
        }

        m_text.text = string.Empty;
        UI.SetActive(false);

        NotificationCenter.Instance.AddEventHandler(EventEnums.UIDoNotNeedNewHand, ReceiveDoNotNeedNewHandIntroduction);

        // The generator is the scene object named Scene, found once here.
        MonsterGenerator = GameObject.Find("Scene");

    }


    void Update()
    {
        m_timer += Time.deltaTime;


        if (!isHide)
        {
            if (GameManager.instance.IsShotSkipNewHand)
            {
                // isHide stays false, and fading continues each frame, until the first image
                // reaches zero alpha.
                isHide = HideAnimation();
                if (isHide)
                {
                    NotificationCenter.Instance.NotifyEvent(EventEnums.UINewHandIsOver, null);
                    transform.parent.parent.parent.gameObject.SetActive(false);
                    //出现怪物生成器
                    MonsterGenerator.SetActive(true);
                    UI.SetActive(true);
                }
            }
        }

        if (m_timer < fireTime)
            return;
        // Typing continues during the fade. At fireTime 1.5, a 40-character target needs 60
        // seconds.
        if (circyle >= target.Length)
            return;
        // Resetting to zero drops any time beyond fireTime.
        m_timer = 0;
        m_text.text +=target[circyle];
        circyle += 1;

        // generatorOffCount makes the monster generator switch off only once, on the first typed
        // character after the game begins.
        if (generatorOffCount <= 0 && GameManager.instance.isBegin)
        {
            generatorOffCount++;
            MonsterGenerator.SetActive(false);

        }
    }
    //图片透明度在为0时表示消失
    private bool HideAnimation()
    {
        Image img1 = transform.parent.GetComponent<Image>();
        Image img2 = transform.parent.parent.GetComponent<Image>();
        Image img3 = transform.Find("SkipTip").GetComponent<Image>();

        // Alpha falls by HideSpeed per second, so from 1 at speed 0.2 it takes 5 seconds. Only
        // img1 decides when the fade ends.
        img1.color = img1.color - new Color(0, 0, 0, HideSpeed * Time.deltaTime);
        img2.color = img2.color - new Color(0, 0, 0, HideSpeed * Time.deltaTime);
        img3.color = img3.color - new Color(0, 0, 0, HideSpeed * Time.deltaTime);

        if (img1.color.a <= 0)
        {
            return true;
        }
        return false;
    }

    void OnDestroy()
    {
        NotificationCenter.Instance.RemoveEventHandler(EventEnums.UIDoNotNeedNewHand, ReceiveDoNotNeedNewHandIntroduction);

    }

    private void ReceiveDoNotNeedNewHandIntroduction(object obj, System.EventArgs args)
    {

        // This event hides only this text's parent, not the whole intro.
        transform.parent.gameObject.SetActive(false);
    }


}
