/*
 * Shows an in-game exit confirmation in front of the main camera and pauses the game while it is
 * open. ConfirmCallBack or CancelCallBack stores the matching action and enlarges the given image
 * after 0.1 s, and ResetCallBack clears both. The stored action runs only when an OnSingleClick
 * notification arrives, so a click with no action stored does nothing. Confirm starts loading
 * scene 2, Cancel unpauses the game, and both close the InGameExit window.
 */
using UnityEngine;
using System.Collections;

public class InGameMessageBox: MonoBehaviour
{
    private Transform mCacheTransform;
    private RectTransform mRectTransform;
    private System.Action mCurrentAction;
    private GameObject mEventSystem;

    private void Awake()
    {
        mCacheTransform = transform;

        mRectTransform = mCacheTransform.GetComponent<RectTransform>();

        // Subscribed here and removed in OnDestroy, so the handler is tied to this component's
        // lifetime.
        NotificationCenter.Instance.AddEventHandler(EventEnums.OnSingleClick, ReceiveOnSingleClick);
    }

    private void OnDestroy()
    {
        if (mEventSystem != null)
            Destroy(mEventSystem);
        NotificationCenter.Instance.RemoveEventHandler(EventEnums.OnSingleClick, ReceiveOnSingleClick);
    }

    // Use this for initialization
    void Start()
    {
        // A gaze-driven EventSystem is created only when the scene has none; this box owns it and
        // destroys it in OnDestroy.
        if (UnityEngine.EventSystems.EventSystem.current == null)
        {
            mEventSystem = new GameObject("eventSystem");
            mEventSystem.AddComponent<UnityEngine.EventSystems.EventSystem>();
            mEventSystem.AddComponent<GazeInputModule>();
        }

        if (GameManager.instance != null)
            GameManager.instance.isGamePause = true;

        //初始化位置
        if (Camera.main != null)
        {
            //距离
            var pos = Camera.main.transform.position + Camera.main.transform.forward * 30;
            // Puts the box 30 units ahead but at camera height, so pitching the camera up or down
            // does not raise or sink it.
            pos.Set(pos.x, Camera.main.transform.position.y, pos.z);
            mRectTransform.anchoredPosition3D = pos;

            //调整方向
            var dir = Camera.main.transform.localEulerAngles;
            // Only the yaw is kept so the box stays upright.
            dir.Set(0.0f, dir.y, 0.0f);
            mRectTransform.localEulerAngles = dir;
            // Scales by 15 relative to whatever scale the object already has.
            mRectTransform.localScale = mRectTransform.localScale * 15.0f;
        }

        if (LanguageManager.instance == null)
            return;

        JALTETECHelperFunction.SetVisible(mCacheTransform, @"Panel/Background/DescripeCN", LanguageManager.instance.SimpleChinese);
        JALTETECHelperFunction.SetVisible(mCacheTransform, @"Panel/Background/DescripeEN", LanguageManager.instance.English);
        JALTETECHelperFunction.SetVisible(mCacheTransform, @"Panel/Background/ConfirmCN", LanguageManager.instance.SimpleChinese);
        JALTETECHelperFunction.SetVisible(mCacheTransform, @"Panel/Background/ConfirmEN", LanguageManager.instance.English);
        JALTETECHelperFunction.SetVisible(mCacheTransform, @"Panel/Background/CancelCN", LanguageManager.instance.SimpleChinese);
        JALTETECHelperFunction.SetVisible(mCacheTransform, @"Panel/Background/CancelEN", LanguageManager.instance.English);
    }

    public void ConfirmCallBack(RectTransform image)
    {
        mCurrentAction = ConfirmAction;

        StartCoroutine(DoPointEnter(image));
    }

    public void CancelCallBack(RectTransform image)
    {
        mCurrentAction = CancelAction;
        StartCoroutine(DoPointEnter(image));
    }

    public void ConfirmAction()
    {
        // Starts an async load of build index 2 and closes the window in the same call without
        // waiting for the load.
        Application.LoadLevelAsync(2);
        PLUIManage.Instance.CloseWindow(ResourcePath.InGameExit);
    }

    public void CancelAction()
    {
        PLUIManage.Instance.CloseWindow(ResourcePath.InGameExit);
    }

    public void ResetCallBack(RectTransform image)
    {
        mCurrentAction = null;
        // A hover enlargement still waiting would otherwise land after this reset.
        StopAllCoroutines();

        if (image != null)
            image.localScale = Vector3.one;
    }

    IEnumerator DoPointEnter(RectTransform image)
    {
        if (image == null)
            yield break;

        yield return new WaitForSeconds(0.1f);

        image.localScale = Vector3.one * 1.3f;
    }

    private void ReceiveOnSingleClick(object obj, System.EventArgs args)
    {
        // Unity's overloaded null check is true for a destroyed component whose handler is still
        // registered.
        if (this == null)
            return;
        if (mCurrentAction != null)
        {
            mCurrentAction();

            // Delegates compare equal when they bind the same method on the same instance, so this
            // holds only after CancelCallBack; a confirm leaves the game paused.
            if (mCurrentAction == new System.Action(CancelAction))
            {
                if (GameManager.instance != null)
                    GameManager.instance.isGamePause = false;
            }
        }
    }
}
