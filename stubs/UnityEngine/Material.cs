// Stand-in for UnityEngine.Material (Unity engine): holds its shader and named colours; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Shader shader;
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color color) => colors[name] = color;
        public Color GetColor(string name) { Color c; colors.TryGetValue(name, out c); return c; }
    }
}
