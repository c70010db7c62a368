/*
 * Holds one level's shared state as a singleton. Each unpaused frame it steps the allure, freeze,
 * combo and power-up timers, carries out a pending screen-wide kill and checks whether the level
 * or boss fight is complete. Other objects push events in through AddHit, AddScore and SetHpRate,
 * and read the power-up fraction and health back through GetEventTimeRate and GetHpRate. Combo and
 * score numbers are drawn as one Image per digit, created on demand and reused afterwards.
 * Completion writes an "OK" flag to PlayerPrefs, and the target score is parsed from loaded XML
 * once the level begins.
 */
using UnityEngine;
using System.Collections;
using static XCPlayerController;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    #region 属性
    //GameManager单例模式
    public static GameManager instance;
    //玩家位置
    public Transform m_player;
    //玩家的攻击方式
    public AttackStyle PlayerAttackStyle;

    //玩家引力位置
    [HideInInspector]
    public Transform AllureTarget;
    //玩家引力时间
    [HideInInspector]
    public float AllureTime;

    //当前关卡ID
    public int ChapterID = 1;
    //当前场景敌人列表
    public List<XCBaseEnemyController> Enemys = new List<XCBaseEnemyController>();

    //散弹时间
    public float GrapeShotTime = 30;
    /// <summary>
    /// Seconds left of the scatter-shot mode; counts down from GrapeShotTime and is refilled to it
    /// when the mode ends.
    /// </summary>
    [HideInInspector]
    public float m_GrapeShotTimer = 30;
    //爆炸弹时间
    public float BoomShotTime = 5;
    /// <summary>
    /// Seconds left of the explosive-shot mode; refilled to BoomShotTime when the mode ends.
    /// </summary>
    [HideInInspector]
    public float m_BooomShotTimer = 5;

    //连击次数
    [HideInInspector]
    public int HitCount;
    //连击图标文本
    public RectTransform HitImage;
    //数字连击特效索引
    List<Image> HitNumberImageList;
    //连击头图
    Image hitImage;
    //连击头图的位置transform
    RectTransform hitTextTransform;
    //连击文字
    public float HitContinuTime = 2;//连击持续时间
    /// <summary>
    /// Seconds until the combo display expires; each AddHit resets it to HitContinuTime.
    /// </summary>
    protected float m_HitTimer = 2;

    //连击图变大间隔
    public float HitBigTime = 0.01f;
    //连击图本身放大倍率
    Vector3 oriHitScale;
    //连击图是否变大
    bool isBig;
    //连击图变大的计时器（让图比正常大）
    float m_HitbigTimer;

    //连击图字体之间的间隔
    public float HitTextDistance = 30;
    //连击图本身变大的递增系数
    public float PerBigSpeedScale = 20;

    //分数位置transform
    public RectTransform ScoreTransform;
    //分数图片列表
    List<Image> ScoreNumberImageList;
    //分数
    public int TotaleScore;
    //分数之间的距离
    public float ScoreDistance = 30;

    //冻结时间
    public float FreezeTime = 15;
    //冻结布尔
    public bool TimeFreeze;
    //冻结计时器
    protected float m_FreezeTimer;

    //扩散系数
    protected float m_TimeEventRate;

    //是否要全屏幕攻击
    public bool IsDevastate;

    //散弹移出弹道无效
    public bool IsShotSkipNewHand;

    //摇晃摄像机
    public bool isShouldShakeScreen;

    //剩余敌人的个数
    public int AllEnemyCount;

    //通关提示面板
    public GameObject Compelete;
    //任务是否开始开始
    public bool isBegin;
    //是否任务点成功
    [HideInInspector]
    public bool isComplet;

    //血量
    protected float m_HPRate = 1.0f;
    //道具的charge速度
    protected float m_ItemTime = 1.0f;

    //是否是Boss战
    public GameObject Boss;
    public bool isBoss;
    [HideInInspector]
    public bool bossIsKilled;
    //变换的音乐
    public SandWormChangeAudio bossAudio;
    //boss出现时候的报警
    public WaringAlarm BossWaring;

    //通关得分标准
    public int CompleteScore;
    /// <summary>
    /// Counts boss activations; the boss branch spawns the boss only while this is below 1.
    /// </summary>
    int bossActive;

    //数据是否加载完成
    public bool isLoadDataOK;
    //是否已有敌人出现
    public bool isSomeBodyBeKilled;
    //游戏是否暂停
    public bool isGamePause;
    #endregion

    #region Unity周期函数
    /// <summary>
    /// Sets the singleton and caches the object tagged Player; if no such object exists, reading
    /// .transform throws.
    /// </summary>
    void Awake()
    {
        //GameManager单例模式
        instance = this;

        //加载配置文件
        StartCoroutine(InitialDataByXml());

        //数字索引初始化
        HitNumberImageList = new List<Image>();
        //分数索引初始化
        ScoreNumberImageList = new List<Image>();

        //找到玩家
        m_player = GameObject.FindGameObjectWithTag("Player").transform;

        //剩余敌人的个数默认为0
        AllEnemyCount = 0;
    }
    /// <summary>
    /// Builds the hidden combo header under HitImage and the first score digit under
    /// ScoreTransform. AddScore depends on that first digit being in ScoreNumberImageList, because
    /// it positions each new digit from the last entry.
    /// </summary>
    void Start()
    {
        //连击显示
        GameObject go = GameObject.Instantiate(SpriteManager.instance.HitTextImage);
        go.transform.SetParent(HitImage);
        RectTransform rt = go.GetComponent<RectTransform>();
        rt.localScale = new Vector3(1, 1, 0);
        rt.localPosition = new Vector3(1, 1, 1);
        hitImage = go.GetComponent<Image>();
        hitImage.enabled = false;
        hitTextTransform = hitImage.GetComponent<RectTransform>();
        //修改图片大小
        oriHitScale = HitImage.localScale;

        //分数图片显示
        GameObject go_sc = GameObject.Instantiate(SpriteManager.instance.ScoreNumberImage);
        go_sc.transform.SetParent(ScoreTransform);
        RectTransform rt_sc = go_sc.GetComponent<RectTransform>();
        rt_sc.localScale = new Vector3(1, 1, 1);
        rt_sc.localEulerAngles = new Vector3(0, 0, 0);
        // The first score digit sits at (-100, -40); every later digit is placed relative to it.
        rt_sc.localPosition = new Vector3(-100, -40, 0);
        ScoreNumberImageList.Add(go_sc.GetComponent<Image>());
    }

    /// <summary>
    /// The systems below run once per frame in this order; while isGamePause is set none of them
    /// run, so their timers stop too.
    /// </summary>
    void Update()
    {
        //游戏是否暂停
        if (isGamePause)
            return;

        //引力时间控制
        AllureTimer();

        //冻结时间计时器
        FreezeTimer();

        //连击数字控制
        HitManage();

        //玩家攻击方式控制
        AttackStyleManage();

        //全屏攻击
        DevastateEveryEnemy();

        //任务是否完成
        CompleteMission();
    }
    #endregion

    #region 游戏功能方法
    /// <summary>
    /// AllureTime only counts down while a target is set, so whoever sets AllureTarget must also
    /// set AllureTime.
    /// </summary>
    void AllureTimer()
    {
        if (AllureTarget != null)
        {
            //计时器 开始
            AllureTime -= Time.deltaTime;

            //引力时间控制
            if (AllureTime <= 0)
            {
                AllureTarget = null;
            }
        }
    }
    /// <summary>
    /// Counts up while TimeFreeze is on; with FreezeTime 15, the first frame on which the total
    /// reaches 15 turns the freeze off and zeroes the shared m_TimeEventRate.
    /// </summary>
    void FreezeTimer()
    {
        //时间冻结
        if (TimeFreeze)
        {
            //计时器 开始
            m_FreezeTimer += Time.deltaTime;

            //冻结时间控制
            if (m_FreezeTimer >= FreezeTime)
            {
                m_TimeEventRate = 0.0f;
                TimeFreeze = false;
                m_FreezeTimer = 0;
            }
        }
    }
    /// <summary>
    /// While isBig, the header grows and then snaps back. Once m_HitTimer expires with a combo
    /// active, every digit and the header are hidden and HitCount returns to 0; the images stay in
    /// the list for AddHit to reuse.
    /// </summary>
    void HitManage()
    {
        //连击图计时器 开始
        m_HitTimer -= Time.deltaTime;

        //让连击图先变大，然后还原
        if (isBig)
        {
            m_HitbigTimer -= Time.deltaTime;
            // Growth is PerBigSpeedScale on every axis per frame, so it depends on frame rate;
            // oriHitScale restores the size captured in Start.
            HitImage.localScale += Vector3.one * PerBigSpeedScale;

            if (m_HitbigTimer <= 0)
            {
                isBig = false;
                HitImage.localScale = oriHitScale;
            }
        }

        // m_HitTimer keeps falling below zero while no combo is active; AddHit resets it before
        // HitCount can become positive.
        if (HitCount <= 0)
            return;

        //连击图计时器 结束
        if (m_HitTimer <= 0)
        {
            //退出连击显示
            for (int i = 0; i < HitNumberImageList.Count; i++)
            {
                HitNumberImageList[i].enabled = false;
            }
            hitImage.enabled = false;
            HitCount = 0;
        }
    }

    /// <summary>
    /// The rate is taken before the decrement, so it runs from 1.0 downward and the mode reverts
    /// one frame after the timer crosses zero. For example, with GrapeShotTime 30 and 15 seconds
    /// left, GetEventTimeRate reports 0.5. On revert the timer is refilled for the next pickup.
    /// </summary>
    void AttackStyleManage()
    {
        //玩家工作方式的动态变化
        if (PlayerAttackStyle == AttackStyle.Grapeshot)
        {
            m_TimeEventRate = m_GrapeShotTimer / GrapeShotTime;

            m_GrapeShotTimer -= Time.deltaTime;
            if (m_TimeEventRate <= 0)
            {
                PlayerAttackStyle = AttackStyle.NormalShot;
                m_GrapeShotTimer = GrapeShotTime;
            }
        }
        // This branch writes the same m_TimeEventRate as the scatter branch and FreezeTimer, so
        // whichever ran last decides what GetEventTimeRate returns.
        if (PlayerAttackStyle == AttackStyle.BoomShot)
        {
            m_TimeEventRate = m_BooomShotTimer / BoomShotTime;

            m_BooomShotTimer -= Time.deltaTime;
            if (m_TimeEventRate <= 0)
            {
                PlayerAttackStyle = AttackStyle.NormalShot;
                m_BooomShotTimer = BoomShotTime;
            }
        }
    }

    //全屏攻击
    void DevastateEveryEnemy()
    {
        if (IsDevastate)
        {
            // Count is read once, so exactly that many calls are made. Each call targets index 0,
            // which requires Dead to remove that enemy from Enemys.
            int leng = Enemys.Count;
            for (int i = 0; i < leng; i++)
            {
                //这个处理是由于当一个死亡后，列表少一个 
                Enemys[0].Dead();
            }
            // Clearing the flag makes the screen-wide kill a one-time request.
            IsDevastate = false;
        }
    }

    /// <summary>
    /// isSomeBodyBeKilled latches on the first frame AllEnemyCount is nonzero, so a level whose
    /// count starts at 0 cannot complete before any enemies appear.
    /// </summary>
    void CompleteMission()
    {
        if (AllEnemyCount != 0 && !isSomeBodyBeKilled)
        {
            isSomeBodyBeKilled = true;
        }

        // Setting isBegin false below stops this branch from running again on later frames.
        if (AllEnemyCount <= 0 && isBegin && !isBoss && isSomeBodyBeKilled)
        {
            Compelete.SetActive(true);

            isComplet = true;
            isBegin = false;

            // bossAudio must be assigned even on non-boss levels, because VictoryAudio is read
            // from it here.
            if (bossAudio.VictoryAudio != null)
            {
                bossAudio.StopAudio();
                AudioSource.PlayClipAtPoint(bossAudio.VictoryAudio, Camera.main.transform.position);
            }

            //存储任务关卡完成情况
            int CurrentChapterId = PlayerPrefs.GetInt(KeyManager.NowChapterID);
            int CurrentStageId = PlayerPrefs.GetInt(KeyManager.NowStageID);
            CurrentStageId += 1;

            // Marks the following stage by concatenating the ids; for example, chapter 2 stage 3
            // stores "OK" under key "24".
            PlayerPrefs.SetString(CurrentChapterId.ToString() + CurrentStageId.ToString(), "OK");
        }
        else if (isBoss)
        {
            // The warning is switched on each frame until it reports isOver. The boss then
            // appears, the warning hides and the music changes, and bossActive keeps this from
            // happening a second time.
            if (AllEnemyCount <= 0 && isBegin && bossActive < 1 && isSomeBodyBeKilled)
            {
                BossWaring.gameObject.SetActive(true);

                if (BossWaring.isOver)
                {
                    Boss.SetActive(true);

                    BossWaring.gameObject.SetActive(false);

                    bossActive++;

                    ChangeAudio();
                }
            }

            // bossIsKilled is set from outside and cleared here, so the victory steps run only
            // once.
            if (bossIsKilled)
            {
                Compelete.SetActive(true);

                isComplet = true;
                isBegin = false;
                bossIsKilled = false;

                bossAudio.StopAudio();

                if (bossAudio.VictoryAudio != null)
                {
                    AudioSource.PlayClipAtPoint(bossAudio.VictoryAudio, Camera.main.transform.position);
                }
                //存储任务关卡完成情况
                int CurrentChapterId = PlayerPrefs.GetInt(KeyManager.NowChapterID);
                CurrentChapterId += 1;

                // Boss levels mark stage 1 of the next chapter; for example, chapter 2 stores "OK"
                // under key "31".
                PlayerPrefs.SetString(CurrentChapterId.ToString() + "1", "OK");
            }
        }
    }
    //处理所有的连击类事件
    public void AddHit()
    {
        // The first hit of a combo only starts the timer. From the second hit on, a UIAddScore
        // event is sent and the digits are redrawn.
        HitCount += 1;

        //重制时间
        m_HitTimer = HitContinuTime;

        // The grow timer restarts only when the header is not already growing, so rapid hits do
        // not lengthen an ongoing pulse.
        if (!isBig)
        {
            //变大计时器
            m_HitbigTimer = HitBigTime;
        }

        if (HitCount <= 1)
        {
            return;
        }
        if (HitCount >= 2)
        {
            NotificationCenter.Instance.NotifyEvent(EventEnums.UIAddScore);
            isBig = true;
        }

        // Each character of the count picks a sprite by its digit; for example, a combo of 12
        // shows HitNumber[1] and then HitNumber[2].
        string HitStr = HitCount.ToString();

        //显示图片id
        int length1 = HitStr.Length;

        //从图片列表里面获得图片个数
        int length2 = HitNumberImageList.Count;

        //替换图片
        if (length2 >= length1)
        {
            //采用替换显示
            for (int i = 0; i < length1; i++)
            {
                // When enough images exist, only the first length1 are refreshed; any extra images
                // keep their current state.
                HitNumberImageList[i].enabled = true;
                HitNumberImageList[i].sprite = SpriteManager.instance.HitNumber[int.Parse(HitStr[i].ToString())]; 
            }

            hitImage.enabled = true;
            //连击头图移动
            RectTransform rt = HitNumberImageList[length1 - 1].GetComponent<RectTransform>();
            // The header is placed HitTextDistance to the right of the last digit in use.
            hitTextTransform.localPosition = new Vector3(rt.localPosition.x + HitTextDistance, rt.localPosition.y, rt.localPosition.z);

        }
        else
        {
            //显示
            for (int i = 0; i < length1; i++)
            {
                //激活已有的连击图片
                if (i < length2)
                {
                    HitNumberImageList[i].enabled = true;
                    HitNumberImageList[i].sprite = SpriteManager.instance.HitNumber[int.Parse(HitStr[i].ToString())];
                }
                //缺少连击图片，创建并激活
                else
                {
                    // Missing digits are created one at a time. The first goes to (1,1,1), and
                    // each later one goes HitTextDistance - 15 units right of the previous one,
                    // which is 15 units with the default 30.
                    GameObject go = GameObject.Instantiate(SpriteManager.instance.HitNumberImage);
                    go.transform.SetParent(HitImage);
                    RectTransform rt = go.GetComponent<RectTransform>();

                    if (HitNumberImageList.Count == 0)
                    {
                        rt.localPosition = new Vector3(1, 1, 1);
                    }
                    else
                    {
                        RectTransform rt1 = HitNumberImageList[HitNumberImageList.Count - 1].GetComponent<RectTransform>();

                        rt.localPosition = new Vector3(rt1.localPosition.x + HitTextDistance - 15, rt1.localPosition.y, rt1.localPosition.z);
                    }
                    rt.localScale = new Vector3(1, 1, 1);
                    rt.localEulerAngles = new Vector3(0, 0, 0);

                    Image img = go.GetComponent<Image>();
                    //更改精灵
                    img.sprite = SpriteManager.instance.HitNumber[int.Parse(HitStr[i].ToString())];

                    //保存在List里面
                    HitNumberImageList.Add(img);

                    // The header is moved after each new digit, so it ends up after the last one.
                    hitImage.enabled = true;
                    //连击头图移动
                    RectTransform rt2 = img.GetComponent<RectTransform>();
                    hitTextTransform.localPosition = new Vector3(rt2.localPosition.x + HitTextDistance, rt2.localPosition.y, rt2.localPosition.z);
                }
            }
        }
    }
    /// <summary>
    /// Adds to the running total and redraws it digit by digit from
    /// SpriteManager.instance.ScoreNumber, reusing existing images when the number of digits has
    /// not grown.
    /// </summary>
    public void AddScore(int score)
    {
        TotaleScore += score;
        string ScoreStr = TotaleScore.ToString();

        //修改图片
        int LenScore = ScoreStr.Length;
        int Leng = ScoreNumberImageList.Count;

        //分数显示
        if (Leng >= LenScore)
        {
            for (int i = 0; i < LenScore; i++)
            {
                ScoreNumberImageList[i].sprite = SpriteManager.instance.ScoreNumber[int.Parse(ScoreStr[i].ToString())];
            }
        }
        else
        {
            for (int i = 0; i < LenScore; i++)
            {
                float MiddleOfScoreDistance = ScoreDistance / 2.0f;
                //替换图片
                if (i < Leng)
                {
                    ScoreNumberImageList[i].sprite = SpriteManager.instance.ScoreNumber[int.Parse(ScoreStr[i].ToString())];

                    //位置调整
                    RectTransform rt = ScoreNumberImageList[i].GetComponent<RectTransform>();
                    // When the number gains a digit, existing digits shift left by half of
                    // ScoreDistance and the new one goes a full ScoreDistance right of the last,
                    // which keeps the number centred. For example, going from 9 to 10 with
                    // distance 30 moves the first digit from x -100 to -115 and places the second
                    // at -85.
                    rt.localPosition = new Vector3(rt.localPosition.x - MiddleOfScoreDistance, rt.localPosition.y, rt.localPosition.z);

                }
                //显示一个新的图片
                else
                {
                    GameObject go = GameObject.Instantiate(SpriteManager.instance.ScoreNumberImage);
                    go.transform.SetParent(ScoreTransform);
                    RectTransform rt = go.GetComponent<RectTransform>();
                    rt.localScale = new Vector3(1, 1, 1);
                    rt.localEulerAngles = new Vector3(0, 0, 0);

                    //位置调整
                    RectTransform rt1 = ScoreNumberImageList[ScoreNumberImageList.Count - 1].GetComponent<RectTransform>();

                    rt.localPosition = new Vector3(rt1.localPosition.x + ScoreDistance, rt1.localPosition.y, rt1.localPosition.z);
                    Image img = go.GetComponent<Image>();
                    //更改精灵
                    img.sprite = SpriteManager.instance.ScoreNumber[int.Parse(ScoreStr[i].ToString())];

                    ScoreNumberImageList.Add(img);
                }
            }
        }
    }

    /// <summary>
    /// Every call with a rate of 0 or below sends PlayerDead, so repeated calls send it repeatedly.
    /// </summary>
    public void SetHpRate(float rate)
    {
        m_HPRate = rate;

        if (m_HPRate <= 0)
        {
            NotificationCenter.Instance.NotifyEvent(EventEnums.PlayerDead);
        }
    }
    /// <summary>
    /// Does nothing when bossAudio is unassigned.
    /// </summary>
    public void ChangeAudio()
    {
        if (bossAudio == null)
            return;
        else
            bossAudio.ChangeAudio();
    }
    #endregion

    #region 方法
    public float GetHpRate()
    {
        return m_HPRate;
    }
    /// <summary>
    /// The fraction of the current power-up that is left, from 1 down to 0; it is zeroed when a
    /// freeze ends.
    /// </summary>
    public float GetEventTimeRate()
    {
        return m_TimeEventRate;
    }

    /// <summary>
    /// Waits one frame at a time until isBegin is set, then reads the target score; int.Parse
    /// throws if overprice is not an integer, which ends the coroutine.
    /// </summary>
    IEnumerator InitialDataByXml()
    {
        while (!isBegin)
        {
            yield return null;
        }
        CompleteScore = int.Parse(LoadXmlInitialManager.instance.overprice);
    }
    #endregion
}
