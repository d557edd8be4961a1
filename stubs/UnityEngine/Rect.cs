// Stand-in for UnityEngine.Rect (Unity engine): a rectangle by position and size.
namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;
    }
}
