// Stand-in for UnityEngine.WWWForm (Unity engine): form fields sent urlencoded by a WWW POST.
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly StringBuilder body = new StringBuilder();
        public byte[] data => Encoding.UTF8.GetBytes(body.ToString());
        public void AddField(string fieldName, string value) => body.Append(body.Length > 0 ? "&" : "").Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value));
    }
}
