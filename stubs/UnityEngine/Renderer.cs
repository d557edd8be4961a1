// Stand-in for UnityEngine.Renderer (Unity engine): its own material and sorting order; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m;
        public int sortingOrder;
        public Material material { get => m ??= new Material(); set => m = value; }
    }
}
