/*
 * Unlocks the SingleChapterManager on this object when the Chapter2 save key exists, and reapplies
 * its materials.
 */
using UnityEngine;

public class UILoadTemp : MonoBehaviour {

    private SingleChapterManager scm ;
	// Use this for initialization
	void Start () {
        scm = GetComponent<SingleChapterManager>();
        if (PlayerPrefs.HasKey("Chapter2"))
        {
            scm.isLock = false;
            scm.InitialBGSprite();
        }
	}
	
}
