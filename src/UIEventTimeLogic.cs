/*
 * Shows an event countdown bar. Each frame, a positive event time rate from GameManager makes the
 * Time child visible and fills TimeValue with it; zero or less hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEventTimeLogic : MonoBehaviour {

    private Image TimeValue;

	// Use this for initialization
	void Start () {
        TimeValue = transform.Find("Time/TimeValue").GetComponent<Image>();
        JALTETECHelperFunction.SetVisible(transform, "Time", false);
        
	}
	
	// Update is called once per frame
	void Update () {
        float nowRate = GameManager.instance.GetEventTimeRate();

        if (nowRate > 0)//表明事件发生
        {
            JALTETECHelperFunction.SetVisible(transform, "Time", true);
            TimeValue.fillAmount = nowRate;
        }
        else//表名事件结束
        {
            // The hide call is made only while TimeValue's Image is enabled.
            if(TimeValue.enabled)
            JALTETECHelperFunction.SetVisible(transform, "Time", false);
        }
	}
}
