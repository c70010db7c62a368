/*
 * Lazily created singleton that loads prefabs from Resources, creates an instance named after the
 * path, and records it. Every instance goes into a list, and the newest instance for each path
 * goes into a dictionary. The parented overload reparents the instance and keeps its scale and
 * position. Deleting by path destroys the newest instance for that path. Deleting by object
 * removes it from the list but not from the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class PLResourceManage {

    List<GameObject> mPrafabsList;

    Dictionary<string, GameObject> mPrafabDic;

    static PLResourceManage mInstance;

    private PLResourceManage()
    {
        mPrafabsList = new List<GameObject>();
        mPrafabDic = new Dictionary<string, GameObject>();
    }

    public static PLResourceManage Instance
    {
        get {
            if (mInstance == null)
            {
                mInstance = new PLResourceManage();
            }
            return mInstance;
        }
    }

    public GameObject GetPrafab(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            Debug.LogError("The path is null");
            return null;
        }
        Object prefab = Resources.Load(path);
        if(prefab == null)
        {
            Debug.LogError(string.Format("Cannot find the Resource at path {0}",path));
            return null;
        }
        GameObject newObj = Object.Instantiate(prefab) as GameObject;
        // The instance is named after its path, so a search by name finds it under the same string
        // used to load it.
        newObj.name = path;
        AddPrafab(newObj);
        if (!mPrafabDic.ContainsKey(path))
        {
            mPrafabDic.Add(path, newObj);
        }
        else {
            // A second load of the same path replaces this entry, so DeletePrafab(path) reaches
            // only the newest instance and earlier ones stay in the list.
            mPrafabDic[path] = newObj;
        }
        return newObj;
    }

    public GameObject GetPrafab(string path,Transform parent)
    {
        if (string.IsNullOrEmpty(path) || parent == null)
        {
            return null;
        }
        GameObject newObj = GetPrafab(path);
        if (newObj == null)
        {
            return null;
        }
        RectTransform rect = newObj.GetComponent<RectTransform>();
        Vector3 position = Vector3.zero;
        Quaternion rotation = Quaternion.identity;
        // A non-UI object ends up with identity rotation, because rotation is saved only for
        // RectTransforms.
        if (rect != null)
        {
            position = rect.anchoredPosition3D;
            rotation = rect.rotation;
        }
        else {
            position = newObj.transform.position;
        }
        Vector3 scale = newObj.transform.localScale;
        // SetParent keeps the world transform by default, which changes localScale under a scaled
        // parent, so the saved scale is put back afterwards.
        newObj.transform.SetParent(parent);
        newObj.transform.localScale = scale;
        if (rect == null)
        {
            newObj.transform.position = position;
            newObj.transform.rotation = rotation;
        }
        else
        {
            // A UI object gets back the anchored position it had before parenting, now measured
            // against the new parent's anchors.
            rect.anchoredPosition3D = position;
        }
        return newObj;
    }

    public void DeletePrafab(GameObject obj)
    {
        if (obj == null || mPrafabsList == null)
        {
            return;
        }
        mPrafabsList.Remove(obj);
        // Unity destroys the object at the end of the current frame, not at once.
        Object.Destroy(obj);
    }

    public void DeletePrafab(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        if (mPrafabDic.ContainsKey(path))
        {
            DeletePrafab(mPrafabDic[path]);
            mPrafabDic.Remove(path);
        }
    }

    void AddPrafab(GameObject obj)
    {
        if (obj == null || mPrafabsList == null)
        {
            return;
        }
        mPrafabsList.Add(obj);
    }

   


}
