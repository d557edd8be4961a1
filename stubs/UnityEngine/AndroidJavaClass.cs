// Stand-in for UnityEngine.AndroidJavaClass (Unity engine): no Java here; calls are only logged.
using System;

namespace UnityEngine
{
    public class AndroidJavaClass : IDisposable
    {
        readonly string cls;
        public AndroidJavaClass(string className) { cls = className; }
        public void CallStatic(string method, params object[] args) => Debug.Log("Java call (no Java here): " + cls + "." + method + "(" + string.Join(", ", args) + ")");
        public void Dispose() { }
    }
}
