// Part of the engine stand-in: Instantiate's deep copy of a GameObject tree, pointing references inside the original at their copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject tree in two passes. CopyTree builds the new objects and components and
    /// records each original-to-copy pair in map. CopyFields then uses map so that references
    /// inside the tree point at the copies.
    /// </summary>
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, string name = null)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject copy = CopyTree(src, null, map, pairs);
            foreach (var (s, c) in pairs) CopyFields(s, c, map);
            copy.name = name ?? src.name + "(Clone)";
            if (position.HasValue) copy.transform.localPosition = position.Value;
            if (rotation.HasValue) copy.transform.localRotation = rotation.Value;
            MakeLive(copy);
            if (copy.running) copy.ActiveChanged(true);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(s.name, false) { activeOwn = s.activeOwn };
            map[s] = g;
            map[s.transform] = g.transform;
            g.transform.SetParent(parent, false);
            g.transform.localPosition = s.transform.localPosition;
            g.transform.localRotation = s.transform.localRotation;
            g.transform.localScale = s.transform.localScale;
            foreach (Component sc in s.components)
            {
                if (sc is Transform) continue;
                var c = (Component)Activator.CreateInstance(sc.GetType(), true);
                g.Attach(c);
                map[sc] = c;
                pairs.Add((sc, c));
            }
            foreach (Transform child in s.transform.children) CopyTree(child.gameObject, g.transform, map, pairs);
            return g;
        }

        static void CopyFields(object s, object c, Dictionary<object, object> map)
        {
            if (s is Behaviour b) ((Behaviour)c).enabledSelf = b.enabledSelf;
            // Unlike Unity, which copies only serialized fields, this copies every instance field,
            // public or private, [NonSerialized] included. Delegates and objects of
            // non-serializable classes are shared with the original instead of being left at their
            // defaults.
            for (Type t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    object v = f.GetValue(s);
                    // Like Unity, collections it doesn't serialize (dictionaries, sets) keep the copy's own new ones.
                    if (v != null && !(v is IList) && v is IEnumerable && !(v is string) && v.GetType().Assembly == typeof(object).Assembly && f.GetValue(c) != null) continue;
                    f.SetValue(c, Copy(v, map));
                }
        }

        // Unity objects inside the original map to their copies; arrays, lists and [Serializable] plain classes are copied.
        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v is Delegate || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out object m)) return m;
            if (v is Object) return v;
            Type t = v.GetType();
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                map[v] = n;
                for (int i = 0; i < n.Length; i++) n.SetValue(Copy(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                map[v] = n;
                foreach (object e in (IList)v) n.Add(Copy(e, map));
                return n;
            }
            if (t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false))
            {
                object n = RuntimeHelpers.GetUninitializedObject(t);
                map[v] = n;
                for (Type b = t; b != typeof(object); b = b.BaseType)
                    foreach (FieldInfo f in b.GetFields(Fields)) f.SetValue(n, Copy(f.GetValue(v), map));
                return n;
            }
            return v;
        }

        static void MakeLive(GameObject g)
        {
            g.live = true;
            EngineLoop.objects.Add(g);
            foreach (Component c in g.components) if (c is MonoBehaviour mb) EngineLoop.behaviours.Add(mb);
            foreach (Transform child in g.transform.children) MakeLive(child.gameObject);
        }
    }
}
