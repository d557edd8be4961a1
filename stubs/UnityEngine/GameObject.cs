// Stand-in for UnityEngine.GameObject (Unity engine): a named object with a Transform and components; activation runs Awake/OnEnable/OnDisable.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live, keepOnLoad, dying, scene;
        internal bool activeOwn = true;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool live)
        {
            this.name = name;
            this.live = live;
            transform = new Transform();
            Attach(transform);
            if (live) EngineLoop.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeOwn;
        public bool activeInHierarchy => !dying && activeOwn && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool running => live && activeInHierarchy;

        public void SetActive(bool value)
        {
            if (activeOwn == value) return;
            bool was = running;
            activeOwn = value;
            if (was != running) ActiveChanged(!was);
        }

        internal void ActiveChanged(bool nowActive)
        {
            Transform[] children = transform.children.ToArray();
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb) { if (nowActive) mb.Activated(); else mb.Deactivated(); }
            // A child that an Awake moved elsewhere (e.g. to the root) still activates with this object.
            foreach (Transform child in children)
                if (child.gameObject.activeOwn && !child.gameObject.destroyed && (child.parent == transform || nowActive && child.gameObject.running))
                    child.gameObject.ActiveChanged(nowActive);
        }

        internal void Attach(Component c) { c.go = this; components.Add(c); }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb) { if (live) EngineLoop.behaviours.Add(mb); if (running) mb.Activated(); }
            return c;
        }

        public T GetComponent<T>() { foreach (Component c in components) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (Component c in components) if (type.IsInstanceOfType(c)) return c; return null; }
        public Component GetComponent(string type) { foreach (Component c in components) if (c.GetType().Name == type) return c; return null; }
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }
        void Collect<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children) child.gameObject.Collect(list, includeInactive);
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!running) return;
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) received |= mb.Call(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Matches the whole name only; Unity also takes a path with '/' and searches down the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => EngineLoop.objects.Find(o => o.name == name && o.activeInHierarchy && !o.destroyed);

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (running) ActiveChanged(false);
            dying = true;
            foreach (Component c in components.ToArray()) if (c is MonoBehaviour mb) mb.Dying();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            transform.parent?.children.Remove(transform);
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
        }
    }
}
