// Stand-in for UnityEngine.Shader (Unity engine): a shader by name only; nothing is drawn.
namespace UnityEngine
{
    public class Shader : Object { }
}
