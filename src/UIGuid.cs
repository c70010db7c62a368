/*
 * Runs the intro guide screen. The object bobs up and down, the screen is kept awake and any touch
 * activates NoCan. The first OnSingleClick event makes sfi fade to the next scene by build index.
 */
using UnityEngine;

using UnityEngine.UI;

public class UIGuid : MonoBehaviour {

    public GameObject NoCan;
    public UISceneFadeInOut sfi;

    private bool isEndScene;

    void Start()
    {
        NotificationCenter.Instance.AddEventHandler(EventEnums.OnSingleClick, OnSingleClick);


        // MoveFrom starts 70 units above the current position and ping-pongs to it every 2
        // seconds.
        iTween.MoveFrom(gameObject, iTween.Hash("position", gameObject.transform.position + new Vector3(0, 70, 0), "time", 2f, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void OnDestroy()
    {
        NotificationCenter.Instance.RemoveEventHandler(EventEnums.OnSingleClick, OnSingleClick);
    }

	
	// Update is called once per frame
	void Update () {
	    if(Input.touchCount>=1)
        {
            NoCan.SetActive(true);
        }

        EndScene();
	}

    //当有输入时结束Logo第一 Logo第二/split/video结束
    private void OnSingleClick(object obj, System.EventArgs args)
    {
        if (!isEndScene)
        {
            isEndScene = true;
        }
    }

    //结束场景
    private void EndScene()
    {
        if (isEndScene)
        {
            // Once set, the flag is never cleared, so EndScene is called on every frame after the
            // click.
            sfi.EndScene(Application.loadedLevel + 1);
        }
    }
}
