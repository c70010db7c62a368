// Stand-in for Unity's Vector2: a 2D point or direction (UI positions and sizes).
namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
