/*
 * At Start, shows either the English or the Chinese title object and hides the other, according to
 * LanguageManager.instance.English. Without a LanguageManager both keep their scene state, and the
 * choice is never revisited.
 */
using UnityEngine;

public class TitleSwitchByLanguage : MonoBehaviour {


    public GameObject EnlgishTitle;
    public GameObject ChineseTitle;
	// Use this for initialization
	void Start () 
    {
        if (LanguageManager.instance != null)
        {
            if (LanguageManager.instance.English)
            {
                EnlgishTitle.SetActive(true);
                ChineseTitle.SetActive(false);
            }
            else
            {
                EnlgishTitle.SetActive(false);
                ChineseTitle.SetActive(true);
            }
        }
	}
	
	void Update () 
    {
	}
	
}
