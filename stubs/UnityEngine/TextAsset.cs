// Stand-in for UnityEngine.TextAsset (Unity engine): a text resource.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes { get; }
        public string text { get; }
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; bytes = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] data) { bytes = data; text = new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); }
        public override string ToString() => text;
    }
}
