// Stand-in for UnityEngine.MonoBehaviour (Unity engine): message methods found by reflection, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (c.Name == name && c.GetParameters().Length <= 1 && (m == null || c.GetParameters().Length == 0)) m = c;
            return methods[(type, name)] = m;
        }

        // Calls a message method if this behaviour has it; an IEnumerator result runs as a coroutine.
        internal bool Call(string name, object arg = null)
        {
            MethodInfo m = FindMethod(GetType(), name);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e) StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            return true;
        }

        internal void Activated()
        {
            if (!awoken) { awoken = true; Call("Awake"); if (destroyed || !go.activeInHierarchy) return; }
            if (enabledSelf) Call("OnEnable");
        }

        internal void Deactivated()
        {
            if (awoken && enabledSelf) Call("OnDisable");
            StopAllCoroutines();
        }

        internal void Dying()
        {
            if (awoken && enabledSelf && go.running) Call("OnDisable");
            if (awoken) Call("OnDestroy");
            StopAllCoroutines();
            EngineLoop.invokes.RemoveAll(i => i.owner == this);
        }

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => EngineLoop.StartCoroutine(this, (IEnumerator)FindMethod(GetType(), methodName).Invoke(this, null), methodName);
        public void StopCoroutine(string methodName) => EngineLoop.StopCoroutines(c => c.owner == this && c.methodName == methodName);
        public void StopAllCoroutines() => EngineLoop.StopCoroutines(c => c.owner == this);

        public void Invoke(string methodName, float time) => EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, name = methodName, due = Time.time + time });
        public void CancelInvoke(string methodName) => EngineLoop.invokes.RemoveAll(i => i.owner == this && i.name == methodName);
    }
}
