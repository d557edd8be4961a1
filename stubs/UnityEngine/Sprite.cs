// Stand-in for UnityEngine.Sprite (Unity engine): a picture by name only.
namespace UnityEngine
{
    public class Sprite : Object { }
}
