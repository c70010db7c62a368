using UnityEngine;

/// <summary>
/// The headset's controls, one in each scene's camera rig: the trigger raises OnSingleClick, the
/// phone's back key opens the exit box during a stage (a GameManager is present), and the second
/// control raises SwitchWeapon.
/// </summary>
public class HeadsetInput : MonoBehaviour
{
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            NotificationCenter.Instance.NotifyEvent(EventEnums.OnSingleClick, null);
        }
        if (Input.GetKeyDown(KeyCode.Escape) && GameManager.instance != null)
        {
            PLUIManage.Instance.OpenWindow(ResourcePath.InGameExit, null, null);
        }
        if (Input.GetMouseButtonDown(1))
        {
            NotificationCenter.Instance.NotifyEvent(EventEnums.SwitchWeapon, null);
        }
    }
}
