// Replacement for NGUI's NGUITools (NGUI UI library): adding children, (de)activating and destroying objects.
using UnityEngine;

public static class NGUITools
{
    // Instantiates prefab (or makes an empty object) under parent, keeping the prefab's local position, rotation and scale.
    public static GameObject AddChild(GameObject parent, GameObject prefab = null)
    {
        var go = prefab != null ? Object.Instantiate(prefab) : new GameObject();
        var t = go.transform;
        Vector3 p = t.localPosition, s = t.localScale;
        Quaternion r = t.localRotation;
        t.parent = parent.transform;
        t.localPosition = p;
        t.localRotation = r;
        t.localScale = s;
        return go;
    }

    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }

    // Outside the editor NGUI destroys at the end of the frame.
    public static void DestroyImmediate(Object obj)
    {
        if (obj != null) Object.Destroy(obj);
    }
}
