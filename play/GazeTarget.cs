using UnityEngine;

namespace Play
{
    // What the scene's EventTrigger calls when the gaze enters or leaves this object.
    public class GazeTarget : MonoBehaviour
    {
        public System.Action OnEnter;
        public System.Action OnExit;
    }
}
