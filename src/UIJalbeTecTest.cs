/*
 * Button handlers that unlock or lock stages by writing or deleting save keys formed from chapter
 * and stage numbers, and that load the next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIJalbeTecTest : MonoBehaviour {

    public InputField Chapter;
    public InputField Stage;

    public void UnLockALL()
    {
        for (int i = 1; i <= 3; i++)
        {
            for (int j = 1; j <= 3; j++)
            {
                // The keys match SingleChapterManager's check: chapter 2 stage 3 gives "23".
                // Chapters and stages 1 to 3 are covered.
                PlayerPrefs.SetString(i.ToString() + j.ToString(), "OK");
            }
        }
    }

    public void LockAll()
    {
        for (int i = 1; i <= 3; i++)
        {
            for (int j = 1; j <= 3; j++)
            {
                if (PlayerPrefs.HasKey(i.ToString() + j.ToString()))
                {
                    PlayerPrefs.DeleteKey(i.ToString() + j.ToString());
                }
            }
        }
    }

    public void UnLockCurrent()
    {
        string Chapter1 = Chapter.text;
        string Stage1 = Stage.text;
        // Uses the input fields' text as typed, so "2" and "3" give key "23".
        PlayerPrefs.SetString(Chapter1 + Stage1, "OK");
    }

    public void LockCurrent()
    {
        string Chapter1 = Chapter.text;
        string Stage1 = Stage.text;
        if (PlayerPrefs.HasKey(Chapter1 + Stage1))
        {
            PlayerPrefs.DeleteKey(Chapter1 + Stage1);
        }
    }

    public void BeginGame()
    {
        Application.LoadLevel(Application.loadedLevel + 1);

    }
}
