using UnityEngine;

namespace Play
{
    // The EventTrigger of a message box's button: gaze enter calls the box's ConfirmCallBack or
    // CancelCallBack, gaze exit its ResetCallBack, each with the button's RectTransform.
    public class MessageBoxButton : MonoBehaviour
    {
        public GameObject Box;
        public bool Confirm;

        void Awake()
        {
            RectTransform rect = GetComponent<RectTransform>();
            GazeTarget target = GetComponent<GazeTarget>();
            target.OnEnter = () => Call(Confirm ? "ConfirmCallBack" : "CancelCallBack", rect);
            target.OnExit = () => Call("ResetCallBack", rect);
        }

        private void Call(string method, RectTransform rect)
        {
            if (Box != null)
            {
                Box.SendMessage(method, rect, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
