/*
 * Drives the start screen. GameStart() makes a slider on ButtonStart fill, and when it is full
 * UIGameStart and then GameStart are raised. Start raises both at once, and ReceiveGameStart hides
 * LOGOParent and destroys the parent object. A static flag set by UINewHandIsOver makes later
 * Start calls raise UIDoNotNeedNewHand and hide the start button for InputPhoneTime seconds.
 */
using UnityEngine;

public class UIGameStart : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives scene reloads for the rest of the process and affects every later
    /// instance.
    /// </summary>
    static bool IsNewHandIntroducton = false;
    Transform cacheTransform;

    public float InputPhoneTime = 2.0f;
    public float BtnStepSpeed = 1.0f;
    float CurrentStep = 0;
    bool IsStartAddStep;

    // Use this for initialization
    void Awake()
    {
        cacheTransform = transform;

        NotificationCenter.Instance.AddEventHandler(EventEnums.GameStart, ReceiveGameStart);

        NotificationCenter.Instance.AddEventHandler(EventEnums.UINewHandIsOver, ReceiveNewHandIntroductionIsOver);
    }

    void Start()
    {
        NotificationCenter.Instance.NotifyEvent(EventEnums.UIGameStart, null);

        NotificationCenter.Instance.NotifyEvent(EventEnums.GameStart, null);

        if (!IsNewHandIntroducton)
            return;

        NotificationCenter.Instance.NotifyEvent(EventEnums.UIDoNotNeedNewHand, null);

        JALTETECHelperFunction.SetVisible(cacheTransform, @"ButtonStart", false);

        // Invoke uses scaled time; with the default 2.0, the button reappears after 2 s.
        Invoke("ShowBtn", InputPhoneTime);
    }

    void ShowBtn()
    {
        JALTETECHelperFunction.SetVisible(cacheTransform, @"ButtonStart", true);
    }

    void OnDestroy()
    {
        NotificationCenter.Instance.RemoveEventHandler(EventEnums.GameStart, ReceiveGameStart);

        NotificationCenter.Instance.RemoveEventHandler(EventEnums.UINewHandIsOver, ReceiveNewHandIntroductionIsOver);
    }

    public void GameStart()
    {
        IsStartAddStep = true;

        JALTETECHelperFunction.SetVisible(cacheTransform, @"ButtonStart/Slider", true);
    }


    /// <summary>
    /// Move To initlization
    /// </summary>
    public void Reset()
    {
        IsStartAddStep = false;
        CurrentStep = 0;
        JALTETECHelperFunction.SetVisible(cacheTransform, @"ButtonStart/Slider", false);
    }

    void Update()
    {
        if (IsStartAddStep)
        {
            // CurrentStep runs from 0 to 1; at BtnStepSpeed 1.0 the slider fills in 1 s, and at
            // 0.5 in 2 s.
            CurrentStep += BtnStepSpeed * Time.deltaTime;
            JALTETECHelperFunction.SetSliderValue(cacheTransform, @"ButtonStart/Slider", CurrentStep);

            if(CurrentStep >= 1.0f)
            {
                NotificationCenter.Instance.NotifyEvent(EventEnums.UIGameStart, null);

                NotificationCenter.Instance.NotifyEvent(EventEnums.GameStart, null);

                // Cleared so the notifications fire once; Reset is needed before the slider can
                // fill again.
                IsStartAddStep = false;
            }
        }
    }

    void ReceiveGameStart(object obj, System.EventArgs args)
    {
        JALTETECHelperFunction.SetVisible(cacheTransform.parent, @"LOGOParent", false);
        // Destroying the parent also destroys this child object, whose OnDestroy then removes its
        // handlers.
        Destroy(cacheTransform.parent.gameObject);
    }

    void ReceiveNewHandIntroductionIsOver(object obj, System.EventArgs args)
    {
        IsNewHandIntroducton = true;
    }
}
