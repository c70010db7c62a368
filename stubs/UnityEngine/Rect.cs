// Stand-in for Unity's Rect: the size of a rectangle (the game reads only the size).
namespace UnityEngine
{
    public struct Rect
    {
        public float width;
        public float height;
    }
}
