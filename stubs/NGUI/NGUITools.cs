// Replacement for NGUI's NGUITools (NGUI UI library): adding children, (de)activating and destroying objects.
using UnityEngine;

public static class NGUITools
{
    // Instantiates prefab under parent, keeping the prefab's local position, rotation and scale.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = Object.Instantiate(prefab);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }

    // Outside the editor NGUI destroys at the end of the frame.
    public static void DestroyImmediate(Object obj) => Object.Destroy(obj);
}
