/*
 * Shows a quit-the-game confirmation in front of the main camera and blocks input to the selection
 * screens while it is open. Start disables the GraphicRaycaster on the SelectModeManager and
 * SeletChapterManager instances, where present; they are re-enabled after whichever action a click
 * runs. ConfirmCallBack or CancelCallBack stores an action and enlarges the given image after 0.1
 * s, and ResetCallBack clears both. An OnSingleClick notification runs the stored action; Confirm
 * quits the application, and both actions close the window.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SelectChapterMessageBox : MonoBehaviour
{
    private Transform mCacheTransform;
    private RectTransform mRectTransform;
    private System.Action mCurrentAction;
    private GameObject mEventSystem;

    #region Raycaster
    /// <summary>
    /// Holds the raycasters that Start disabled, so the click handler re-enables exactly those.
    /// </summary>
    private GraphicRaycaster mSelectRaycaster = null;
    private GraphicRaycaster mSelectChapterRaycaster = null;
    #endregion

    #region Life Cycle
    private void Awake()
    {
        mCacheTransform = transform;

        mRectTransform = mCacheTransform.GetComponent<RectTransform>();

        NotificationCenter.Instance.AddEventHandler(EventEnums.OnSingleClick, ReceiveOnSingleClick);
    }

    private void OnDestroy()
    {
        if (mEventSystem != null)
            Destroy(mEventSystem);
        NotificationCenter.Instance.RemoveEventHandler(EventEnums.OnSingleClick, ReceiveOnSingleClick);
    }

    void Start()
    {
        if (UnityEngine.EventSystems.EventSystem.current == null)
        {
            // Created only when no EventSystem exists, and destroyed along with this box.
            mEventSystem = new GameObject("eventSystem");
            mEventSystem.AddComponent<UnityEngine.EventSystems.EventSystem>();
            mEventSystem.AddComponent<GazeInputModule>();
        }

        //初始化位置
        if (Camera.main != null)
        {
            // The full camera position and rotation are used, so the box tilts with the camera's
            // pitch and roll.
            mRectTransform.anchoredPosition3D = Camera.main.transform.position + Camera.main.transform.forward * 30;
            mRectTransform.rotation = Camera.main.transform.rotation;
            // Scales by 15 relative to the current scale.
            mRectTransform.localScale = mRectTransform.localScale * 15.0f;
        }

        if (LanguageManager.instance != null)
        {
            JALTETECHelperFunction.SetVisible(mCacheTransform, @"Panel/Background/DescripeCN", LanguageManager.instance.SimpleChinese);
            JALTETECHelperFunction.SetVisible(mCacheTransform, @"Panel/Background/DescripeEN", LanguageManager.instance.English);
            JALTETECHelperFunction.SetVisible(mCacheTransform, @"Panel/Background/ConfirmCN", LanguageManager.instance.SimpleChinese);
            JALTETECHelperFunction.SetVisible(mCacheTransform, @"Panel/Background/ConfirmEN", LanguageManager.instance.English);
            JALTETECHelperFunction.SetVisible(mCacheTransform, @"Panel/Background/CancelCN", LanguageManager.instance.SimpleChinese);
            JALTETECHelperFunction.SetVisible(mCacheTransform, @"Panel/Background/CancelEN", LanguageManager.instance.English);
        }

        if (SelectModeManager.Instance != null)
        {
            mSelectRaycaster = SelectModeManager.Instance.GetComponent<GraphicRaycaster>();
            if (mSelectRaycaster != null)
                mSelectRaycaster.enabled = false;
        }
        if (SeletChapterManager.Instance != null)
        {
            mSelectChapterRaycaster = SeletChapterManager.Instance.GetComponent<GraphicRaycaster>();
            if (mSelectChapterRaycaster != null)
                mSelectChapterRaycaster.enabled = false;
        }
    }
    #endregion

    #region Message Handle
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
        // Application.Quit has no effect in the editor, so there the window still closes and play
        // continues.
        Application.Quit();
        PLUIManage.Instance.CloseWindow(ResourcePath.SelectChapterExit);
    }

    public void CancelAction()
    {
        PLUIManage.Instance.CloseWindow(ResourcePath.SelectChapterExit);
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

        // The enlargement waits 0.1 s, so a ResetCallBack within that time cancels it.
        yield return new WaitForSeconds(0.1f);

        image.localScale = Vector3.one * 1.3f;
    }

    private void ReceiveOnSingleClick(object obj, System.EventArgs args)
    {
        // A destroyed component compares equal to null under Unity's overload.
        if (this == null)
            return;
        if (mCurrentAction != null)
        {
            mCurrentAction();

            // Input is restored after either action; if no action was stored, the raycasters stay
            // disabled.
            if (mSelectRaycaster != null)
                mSelectRaycaster.enabled = true;
            if (mSelectChapterRaycaster != null)
                mSelectChapterRaycaster.enabled = true;
        }
    }
    #endregion
}
