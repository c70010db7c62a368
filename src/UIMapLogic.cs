/*
 * Drives the minimap frame. After all updates each frame, BGOutline rotates about Z to the player
 * rig's Y angle. The outline and player icon hide on PlayerDead and reappear on GameStart.
 */
using UnityEngine;

public class UIMapLogic : MonoBehaviour {


    private  Transform CacheTransform;
    private Transform m_Player;

    private RectTransform outlineRect;

	// Use this for initialization
	void Start () {
        CacheTransform = transform;
        // The rotation source is the parent of the Player-tagged object, not the tagged object
        // itself.
        m_Player = GameObject.FindGameObjectWithTag("Player").transform.parent;

        outlineRect = transform.Find("BGOutline").GetComponent<RectTransform>();

        NotificationCenter.Instance.AddEventHandler(EventEnums.PlayerDead, ReceiveGameOver);
        NotificationCenter.Instance.AddEventHandler(EventEnums.GameStart, ReceiveGameStart);
	}
	
	void LateUpdate () {
        float eulerY = m_Player.localEulerAngles.y;
        // Keeps the outline's own X and Y angles; a player yaw of 90 gives a Z angle of 90.
        outlineRect.rotation = Quaternion.Euler(new Vector3(outlineRect.eulerAngles.x, outlineRect.eulerAngles.y, eulerY));
	}

    void OnDestroy()
    {
        NotificationCenter.Instance.RemoveEventHandler(EventEnums.PlayerDead, ReceiveGameOver);
        NotificationCenter.Instance.RemoveEventHandler(EventEnums.GameStart, ReceiveGameStart);
    }

    private void ReceiveGameOver(object obj, System.EventArgs args)
    {
        JALTETECHelperFunction.SetVisible(CacheTransform, "BGOutline", false);
        JALTETECHelperFunction.SetVisible(CacheTransform, "PlayerIcon", false);
    }

    private void ReceiveGameStart(object obj, System.EventArgs args)
    {
        JALTETECHelperFunction.SetVisible(CacheTransform, "BGOutline", true);
        JALTETECHelperFunction.SetVisible(CacheTransform, "PlayerIcon", true);
    }

}
