// Stand-in for UnityEngine.Component (Unity engine): a part of a GameObject.
namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go?.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName) => go.SendMessage(methodName);

        /// <summary>
        /// A Transform is removed like any other component here; Unity refuses to destroy a
        /// Transform.
        /// </summary>
        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is MonoBehaviour mb) mb.Dying();
            go?.components.Remove(this);
            destroyed = true;
        }
    }
}
