/*
 * Links the logo animation to the start notifications: UIGameStart fires the Animator's PostionUp
 * trigger, and AnimationFinished raises GameStart.
 */
using UnityEngine;

public class LogoAnimationListener : MonoBehaviour
{
    private Transform cacheTransform;
    private Animator mAnimator;

    // Use this for initialization
    void Start()
    {
        cacheTransform = transform;

        mAnimator = cacheTransform.GetComponent<Animator>();

        NotificationCenter.Instance.AddEventHandler(EventEnums.UIGameStart, ReceiveUIGameStart);
    }

    void OnDestroy()
    {
        NotificationCenter.Instance.RemoveEventHandler(EventEnums.UIGameStart, ReceiveUIGameStart);
    }

    public void AnimationFinished()
    {
        NotificationCenter.Instance.NotifyEvent(EventEnums.GameStart, null);
    }

    void ReceiveUIGameStart(object obj, System.EventArgs args)
    {
        // Returns if the component is destroyed or no Animator was found on this object.
        if (this == null || mAnimator == null)
            return;
        mAnimator.SetTrigger(@"PostionUp");
    }
}
