// Stand-in for UnityEngine.TextAsset (Unity engine): a text resource.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; }
        internal TextAsset(string text) { this.text = text; }
    }
}
