using UnityEngine;

namespace Play
{
    // The EventTrigger of a button of the in-game exit box: gaze enter picks Confirm or Cancel,
    // gaze exit resets the button.
    public class StageExitButton : MonoBehaviour
    {
        public InGameMessageBox Box;
        public bool Confirm;

        void Awake()
        {
            RectTransform rect = GetComponent<RectTransform>();
            GazeTarget target = GetComponent<GazeTarget>();
            target.OnEnter = () =>
            {
                if (Box == null)
                {
                    return;
                }
                if (Confirm)
                {
                    Box.ConfirmCallBack(rect);
                }
                else
                {
                    Box.CancelCallBack(rect);
                }
            };
            target.OnExit = () =>
            {
                if (Box != null)
                {
                    Box.ResetCallBack(rect);
                }
            };
        }
    }
}
