using UnityEngine;

namespace Play
{
    // What the scene's EventTrigger calls when the gaze enters or leaves this object, or when the
    // trigger is pulled while the gaze rests on it (a pointer click).
    public class GazeTarget : MonoBehaviour
    {
        public System.Action OnEnter;
        public System.Action OnExit;
        public System.Action OnClick;
    }
}
