// Stand-in for Unity's Camera: the main camera lookup and view settings; nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Rect rect = new Rect { width = 1f, height = 1f };
        public float fieldOfView = 60f;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.s_Live)
                {
                    if (!go.m_Destroyed && go.CompareTag("MainCamera") && go.activeInHierarchy)
                    {
                        Camera camera = go.GetComponent<Camera>();
                        if (camera != null && camera.enabled)
                        {
                            return camera;
                        }
                    }
                }
                return null;
            }
        }
    }
}
