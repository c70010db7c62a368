/*
 * Builds the mode screen's quit box as a prefab in code and registers it under
 * ResourcePath.SelectChapterExit, so a later Resources.Load of that path returns it. Register
 * builds the root with a world-space canvas and the SelectChapterMessageBox, then the panel,
 * background, question images and four buttons. Button makes each Confirm or Cancel image a gaze
 * target with a MessageBoxButton that points back at the box's root.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    // The quit box of the mode screen, the prefab at Resources "MessageBox/SelectChapterExit"
    // (SelectChapterMessageBox): Panel/Background holds the question and the Confirm and Cancel
    // buttons, one of each per language.
    public static class ModeQuitBox
    {
        public static void Register()
        {
            // If something already loads from that path, Register returns here, so a second call
            // never builds or registers the prefab again.
            if (Resources.Load(ResourcePath.SelectChapterExit) != null)
            {
                return;
            }
            GameObject prefab = EngineHost.Prefab("SelectChapterExit", root =>
            {
                RectTransform rect = root.AddComponent<RectTransform>();
                // The canvas is 600 by 360 units. With this scale and Start's factor of 15 (0.005
                // × 15 = 0.075), the box becomes 45 by 27 world units.
                rect.sizeDelta = new Vector2(600f, 360f);
                // Start multiplies this by 15.
                rect.localScale = Vector3.one * 0.005f;
                root.AddComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                // Without a GraphicRaycaster on this world-space canvas, UI raycasts would not hit
                // the buttons' images.
                root.AddComponent<GraphicRaycaster>();
                SelectChapterMessageBox box = root.AddComponent<SelectChapterMessageBox>();

                Transform panel = ModeUi.Rect(root.transform, "Panel", 0f, 0f, 600f, 360f).transform;
                Transform background = ModeUi.Image(panel, "Background", 0f, 0f, 600f, 360f, new Sprite("messagebox_bg")).transform;
                ModeUi.Image(background, "DescripeCN", 0f, 60f, 500f, 120f, new Sprite("exit_descripe_cn"));
                ModeUi.Image(background, "DescripeEN", 0f, 60f, 500f, 120f, new Sprite("exit_descripe_en"));
                // Each language pair is built at the same spot and overlaps: confirm at x = -150,
                // cancel at x = 150, both at y = -110.
                Button(box, background, "ConfirmCN", -150f, true);
                Button(box, background, "ConfirmEN", -150f, true);
                Button(box, background, "CancelCN", 150f, false);
                Button(box, background, "CancelEN", 150f, false);
            });
            EngineHost.RegisterResource(ResourcePath.SelectChapterExit, prefab);
        }

        private static void Button(SelectChapterMessageBox box, Transform background, string name, float x, bool confirm)
        {
            GameObject button = ModeUi.Image(background, name, x, -110f, 200f, 80f, new Sprite(name)).gameObject;
            // No enter or exit actions are passed, so the button's behaviour comes only from the
            // MessageBoxButton added next.
            ModeUi.Gaze(button, null, null);
            MessageBoxButton trigger = button.AddComponent<MessageBoxButton>();
            // Box is the root object that carries SelectChapterMessageBox. Confirm tells the
            // button whether it is a confirm or a cancel one.
            trigger.Box = box.gameObject;
            trigger.Confirm = confirm;
        }
    }
}
