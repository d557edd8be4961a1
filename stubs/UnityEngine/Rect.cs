// Stand-in for UnityEngine.Rect (Unity engine): a rectangle; the game only declares fields of it.
namespace UnityEngine
{
    public struct Rect { }
}
