/*
 * Lazily created singleton that loads scenes by name and remembers the last name it was given.
 */
using UnityEngine;

public class JALTETECSceneManage  {

    static JALTETECSceneManage mInstance;

    string currentScene;

    public string CurrentScene { get { return currentScene; }}

    public static JALTETECSceneManage Instance {
        get {
            if (mInstance == null)
            {
                mInstance = new JALTETECSceneManage();
            }
            return mInstance;
        }
    }

    public void LoadScene(string sceneName)
    {
        // CurrentScene stays null until the first call with a non-empty name.
        if (string.IsNullOrEmpty(sceneName))
        {
            Debug.LogError(string.Format("The sceneName: {0} not exit",sceneName));
            return;
        }
        // Garbage is collected before the new scene starts loading.
        System.GC.Collect();
        Application.LoadLevel(sceneName);
        currentScene = sceneName;
        
    }

}
