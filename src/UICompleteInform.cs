/*
 * Plays a level-complete pop. The panel scales from 0 up to maxScale and back to 0. It then shows
 * either the ending panel or the completion panel, in English or Chinese and turned to the
 * player's yaw, and deactivates itself. The ending is chosen when the saved current chapter and
 * stage are both 3 and both ending panels are assigned.
 */
using UnityEngine;

public class UICompleteInform : MonoBehaviour {

    private RectTransform m_selfRect;

    public float BigSpeed = 20;

    public float maxScale = 2;
    private bool isReudce;
    private bool isViewOver;


    public GameObject CompleteUICN;
    public GameObject CompleteUIEN;
    public GameObject EndUICN;
    public GameObject EndUIEN;
    private Transform m_Player;

	// Use this for initialization
	void Start () {
        m_selfRect = GetComponent<RectTransform>();
        // Starting at zero keeps the panel invisible until it grows.
        m_selfRect.localScale = new Vector3(0,0,0);

        m_Player = GameObject.FindWithTag("Player").transform;

        if (CompleteUICN == null)
        {
            CompleteUICN = GameObject.Find("CompleteCN");
        }
        if (CompleteUIEN == null)
        {
            CompleteUIEN = GameObject.Find("CompleteEN");
        }
    }
	
	// Update is called once per frame
	void Update () {
        BigAndSmall();
	}

    private void BigAndSmall()
    {
       float  t_delta = Time.deltaTime * BigSpeed;
       if (!isReudce)
       {
           // At 60 frames a second and BigSpeed 20, each frame adds about 0.33, so scale 2 is
           // reached in about 6 frames.
           m_selfRect.localScale += new Vector3(t_delta, t_delta, t_delta);
           if (m_selfRect.localScale.x >= maxScale)
           {
               isReudce = true;
           }
       }
       else
       {
           m_selfRect.localScale -= new Vector3(t_delta, t_delta, t_delta);
           if (m_selfRect.localScale.x <= 0)
           {
               isViewOver = true;
           }
       }
       //应该在此弹出新的UI

       if (isViewOver)
       {
              
              // Without LanguageManager the English panels are used, and the return skips the
              // language branch.
              if (LanguageManager.instance==null)
              {
                  //这表明是直接进入Main场景调试的
                  if (PlayerPrefs.GetInt(KeyManager.NowChapterID) == 3 && PlayerPrefs.GetInt(KeyManager.NowStageID) == 3 && EndUICN != null&&EndUIEN!=null)
                  {
                      ShowUI(EndUIEN);


                  }
                  else
                  {
                      ShowUI(CompleteUIEN); //完成关卡UI

                  }
                  return;
              }


              if (PlayerPrefs.GetInt(KeyManager.NowChapterID) == 3 && PlayerPrefs.GetInt(KeyManager.NowStageID) == 3 && EndUICN != null&&EndUIEN!=null)
            {
                if(LanguageManager.instance.English)
                {
                    ShowUI(EndUIEN);

                }
                else
                {
                    ShowUI(EndUICN);
                }


            }
            else
            {
                if(LanguageManager.instance.English)
                {
                    ShowUI(CompleteUIEN);

                }
                else
                {
                    ShowUI(CompleteUICN);
                }

              
            }
       }
    }

    private void ShowUI(GameObject go)
    {
        go.SetActive(true);
        var angles = go.transform.eulerAngles;
        // Only the Y rotation is copied from the player, so the panel turns to the player's
        // heading while keeping its own tilt.
        go.transform.eulerAngles = new Vector3(angles.x,m_Player.eulerAngles.y,angles.z);

        // Deactivating this object stops Update, so a panel is shown only once.
        gameObject.SetActive(false);
    }
}
