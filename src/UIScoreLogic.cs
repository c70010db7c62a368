/*
 * Runs the score overlay and the game-over countdown. Start moves the Score and TextTimer
 * children, picks the game-over background by language and subscribes to UIAddScore and
 * PlayerDead. Each UIAddScore adds a fixed 5 points through GameManager. PlayerDead shows GameOver
 * and TextTimer and starts a once-per-second countdown that loads scene 2 when it runs out.
 */
using UnityEngine;

public class UIScoreLogic : MonoBehaviour
{
    readonly int ENEMYADDSCORE = 5;
    /// <summary>
    /// Countdown start value; it is never reset, so the countdown runs once per instance.
    /// </summary>
    int CurrentSeconds = 5;
    Transform cacheTransform;
    System.Text.StringBuilder mPath;

    /// <summary>
    /// When the game has been losed,this script will manage the game more than background
    /// </summary>
    public UnityEngine.UI.Image GameOverBG;
    public Sprite GameOverBgEn;
    public Sprite GameOverBgSimpleCn;

    int CurrentScore = 0;

    void Start()
    {
        cacheTransform = transform;
        mPath = new System.Text.StringBuilder();

        // Falls back to a child named GameOver when nothing was assigned in the Inspector.
        if (GameOverBG == null)
            GameOverBG = transform.Find(@"GameOver").GetComponent<UnityEngine.UI.Image>();

        {
            Transform scoreTran = cacheTransform.FindChild("Score");
            if (scoreTran != null)
            {
                RectTransform scoreRect = scoreTran.GetComponent<RectTransform>();
                // Score is placed 300 units above its anchor, whatever its prefab position.
                if (scoreRect != null)
                    scoreRect.anchoredPosition3D = new Vector3(0, 300, 0);
            }
        }
        {
            Transform timerTran = cacheTransform.FindChild("TextTimer");
            if (timerTran != null)
            {
                RectTransform timerRect = timerTran.GetComponent<RectTransform>();
                if (timerRect != null)
                {
                    Vector3 pos = timerRect.anchoredPosition3D;
                    // TextTimer is moved 100 units down from where it was.
                    pos.Set(pos.x, pos.y - 100, pos.z);
                    timerRect.anchoredPosition3D = pos;
                }
            }
        }

        InitialGameOverBG();

        NotificationCenter.Instance.AddEventHandler(EventEnums.UIAddScore, ReceiveScore);
        NotificationCenter.Instance.AddEventHandler(EventEnums.PlayerDead, ReceiveGameOver);
    }

    void OnDestroy()
    {
        NotificationCenter.Instance.RemoveEventHandler(EventEnums.UIAddScore, ReceiveScore);
        NotificationCenter.Instance.RemoveEventHandler(EventEnums.PlayerDead, ReceiveGameOver);
    }

    void InitialGameOverBG()
    {
        if (LanguageManager.instance == null)
            return;

        if (LanguageManager.instance.English)
        {
            GameOverBG.sprite = GameOverBgEn;
        }
        else if (LanguageManager.instance.SimpleChinese)
        {
            GameOverBG.sprite = GameOverBgSimpleCn;
        }
        else if (LanguageManager.instance.TradionnalChinese)
        {
            // Traditional Chinese reuses the simplified background; if no language flag is set,
            // the assigned sprite stays.
            GameOverBG.sprite = GameOverBgSimpleCn;
        }
    }

    void ReceiveScore(object obj, System.EventArgs args)
    {
        // The event arguments are ignored, so every notification is worth the same 5 points.
        GameManager.instance.AddScore(ENEMYADDSCORE);
    }

    void ReceiveGameOver(object obj, System.EventArgs args)
    {
        JALTETECHelperFunction.SetVisible(cacheTransform, @"GameOver", true);
        JALTETECHelperFunction.SetVisible(cacheTransform, @"TextTimer", true);
        // The guard keeps a repeated PlayerDead from starting a second countdown.
        if (!IsInvoking("RestartTimer"))
            InvokeRepeating("RestartTimer", 0.0f, 1.0f);
    }

    void RestartTimer()
    {
        if (LanguageManager.instance != null)
        {
            if (LanguageManager.instance.English)
            {
                // The text is written before the decrement, so the first call at time 0 shows 5.
                JALTETECHelperFunction.ChangeTextContent(cacheTransform, @"TextTimer", string.Format(@"We will retreat in {0} seconds", CurrentSeconds));
            }
            else if (LanguageManager.instance.SimpleChinese)
            {
                JALTETECHelperFunction.ChangeTextContent(cacheTransform, @"TextTimer", string.Format(@"游戏结束 {0} 后即将返回基地", CurrentSeconds));
            }
            else if (LanguageManager.instance.TradionnalChinese)
            {
                JALTETECHelperFunction.ChangeTextContent(cacheTransform, @"TextTimer", string.Format(@"遊戲結束 {0} 后即將返回基地", CurrentSeconds));
            }
        }

        CurrentSeconds--;
        // Calls at 0, 1, 2, 3 and 4 s show 5 down to 1; the fifth call drops the count to 0 and
        // loads build index 2, about 4 s after death.
        if (CurrentSeconds <= 0)
        {
            CancelInvoke("RestartTimer");
            Application.LoadLevel(2);
        }
    }
}
