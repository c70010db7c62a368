/*
 * Static helpers that set a Text's string, a GameObject's active state or a Slider's value, either
 * on a given Transform or on a child found by path under it. Each helper returns the component or
 * transform it changed, or logs an error and returns null. The path overloads check only the root,
 * then pass the result of the child lookup to the single-transform overload.
 */
using UnityEngine;
using UnityEngine.UI;

public static class JALTETECHelperFunction {
    public static Text ChangeTextContent(Transform root, string content)
    {
        if (root == null)
        {
            Debug.LogError("The root is null");
            return null;
        }
        // This is null when the object has no Text component, which gets its own error message.
        Text text = root.GetComponent<Text>();
        if (text == null)
        {
            Debug.LogError("The root cannot find the Text compent");
            return null;
        }
        text.text = content;
        return text;
    }

    public static Text ChangeTextContent(Transform root, string path, string content)
    {
        if (root == null)
        {
            Debug.LogError("The root is null");
            return null;
        }
        // A missing child comes back as null, and the overload below then logs it as "The root is
        // null".
        Transform child = root.FindChild(path);
        return ChangeTextContent(child, content);
    }

    public static Transform SetVisible(Transform root, bool isVisible)
    {
        if (root == null)
        {
            Debug.LogError("The root is null");
            return null;
        }
        // This deactivates the whole GameObject, so hiding it also stops its scripts and its
        // children.
        root.gameObject.SetActive(isVisible);
        return root;
    }

    public static Transform SetVisible(Transform root, string path, bool isVisible)
    {
        if (root == null)
        {
            Debug.LogError("The root is null");
            return null;
        }
        Transform child = root.FindChild(path);
        return SetVisible(child, isVisible);
    }

    public static Slider SetSliderValue(Transform root, float value)
    {
        if (root == null)
        {
            Debug.LogError("The root is null");
            return null;
        }
        Slider slider = root.GetComponent<Slider>();
        if (slider == null)
        {
            Debug.LogError("Cannot find the slider compoment");
            return null;
        }
        // Unity's Slider clamps the value to its min and max range.
        slider.value = value;
        return slider;
    }

    public static Slider SetSliderValue(Transform root, string path, float value)
    {
        if (root == null)
        {
            Debug.LogError("The root is null");
            return null;
        }
        Transform child = root.FindChild(path);
        return SetSliderValue(child, value);
    }

}
