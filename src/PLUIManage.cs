using UnityEngine;
using System.Collections.Generic;

public class PLUIManage {

    static PLUIManage mInstance;

    Dictionary<string, GameObject> mAllWindow = new Dictionary<string, GameObject>();

    public delegate void OpenWindowCallback(GameObject obj);

    public static PLUIManage Instance {
        get {
            if (mInstance == null)
            {
                mInstance = new PLUIManage();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// There is one window per path. A second open for the same path does nothing and does not call
    /// the callback while that window lives. A failed load records nothing.
    /// </summary>
    public void OpenWindow(string path,Transform parent,OpenWindowCallback callback)
    {
        //if the path is not exit
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        if (mAllWindow.ContainsKey(path) && mAllWindow[path] != null)
        {
            //windows is already exit

            return;
        }

        GameObject window = PLResourceManage.Instance.GetPrafab(path);
        if (window != null)
        {
            mAllWindow[path] = window;
            if (parent != null)
            {
                window.transform.SetParent(parent);
            }
            if (callback != null)
            {
                callback(window);
            }
        }
    }

    /// <summary>
    /// This overload leaves the path in mAllWindow, so that path cannot be reopened until
    /// CloseWindow(path) is called or the window is gone.
    /// </summary>
    public void CloseWindow(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        PLResourceManage.Instance.DeletePrafab(obj);
       
    }

    public void CloseWindow(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        if (mAllWindow.ContainsKey(path))
        {
            PLResourceManage.Instance.DeletePrafab(mAllWindow[path]);
            mAllWindow.Remove(path);
        }
    }
    
}
