// Stand-in for Unity's small enums (platform, space, message options, hide flags, canvas mode, keys).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public enum HideFlags
    {
        HideAndDontSave = 61
    }

    public enum RenderMode
    {
        WorldSpace = 2
    }

    public enum KeyCode
    {
        Escape = 27,
        Mouse0 = 323
    }
}
