/*
 * Sets the global boss flag from whether the loaded stage data names a boss. On the tutorial stage
 * it shows one of two guide objects, chosen by the language setting.
 */
using UnityEngine;

public class BossGeneratorManager : MonoBehaviour {

    public GameObject NewHandEN;
    public GameObject NewHandCN;

    public int BossStageID = 3;
    public int NewHandID = 1;

    void Start()
    {
        int stageLevel = PlayerPrefs.GetInt(KeyManager.NowStageID);

        // The boss id string "0" means the stage has no boss, and any other value turns boss mode
        // on.
        if (LoadXmlInitialManager.instance.boss != "0")
        {
            GameManager.instance.isBoss = true;
        }
        else
        {
            GameManager.instance.isBoss = false;
        }

        // Nothing is toggled unless both guide objects and the language manager exist.
        if (stageLevel == NewHandID && NewHandEN != null && NewHandCN != null && LanguageManager.instance != null)
        {
            if (LanguageManager.instance.English)
            {
                NewHandEN.SetActive(true);
                NewHandCN.SetActive(false);
            }
            else
            {
                NewHandEN.SetActive(false);
                NewHandCN.SetActive(true);
            }
        }
    }
}
