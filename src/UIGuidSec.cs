/*
 * Runs the second guide screen. After LogoShowTime seconds the company logo fades out, and then a
 * UIMovePing is added to the finger to move it up and down. Only after that does an OnSingleClick
 * event start the fade to the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIGuidSec : MonoBehaviour {
    public float  LogoShowTime = 3;
    public float LogoHideSpeed = 1.5f;

    private float m_timer;
    public UISceneFadeInOut sfi;

    private bool m_ShowLogoOver;
    public CanvasGroup CompanyLogo;
    public Image Finger;
    public Image Arrow;

    private bool isEndScene;

    void Start()
    {
        NotificationCenter.Instance.AddEventHandler(EventEnums.OnSingleClick, OnSingleClick);




        Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }


    // Update is called once per frame
    void Update()
    {
        m_timer += Time.deltaTime;

        if (m_timer > LogoShowTime)
        {
            HideCompanyLogo();

        }
        EndScene();
    }

    private void HideCompanyLogo()
    {

        if (m_ShowLogoOver)
        {
            return;
        }
        // With LogoShowTime 3 and LogoHideSpeed 1.5, alpha 1 reaches zero about 0.67 seconds after
        // the fade starts, about 3.7 seconds in.
        if (CompanyLogo.alpha <= 0)
        {
            CompanyLogo.alpha = 0;
            //开始手上下移动
            UIMovePing up = Finger.gameObject.AddComponent<UIMovePing>();
            up.moveAxis = UIMovePing.MoveAxis.y;
            up.MoveSpeed = 20;
            up.PingPongTime = 1.5f;

            m_ShowLogoOver = true;

        }
            CompanyLogo.alpha -= Time.deltaTime * LogoHideSpeed;
      
    }
    private void EndScene()
    {
        if (isEndScene)
        {
            sfi.EndScene(Application.loadedLevel + 1);
        }
    }

    /// <summary>
    ///  当有按键输入时结束ScreenGuid-//第二个场景过渡
    /// </summary>
    private void OnSingleClick(object obj, System.EventArgs args)
    {
        if (!isEndScene)
        {
            // Clicks made before the logo is gone are dropped, not queued.
            if (m_ShowLogoOver)
            {
                isEndScene = true;
            }
        }
    }
}
