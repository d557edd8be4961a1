// Stand-in for UnityEngine.MeshRenderer (Unity engine): a renderer of a mesh; nothing is drawn.
namespace UnityEngine
{
    public class MeshRenderer : Renderer { }
}
