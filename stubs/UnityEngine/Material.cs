// Stand-in for UnityEngine.Material (Unity engine): holds its shader; colours set on it are not kept, nothing is drawn.
namespace UnityEngine
{
    public class Material : Object
    {
        public Shader shader;
        public void SetColor(string name, Color color) { }
    }
}
