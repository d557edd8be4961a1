/*
 * Reorders this object's children every frame, in edit mode too, by ordinal name comparison so
 * their hierarchy order follows their names.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class GameObjectsAlphaNumericSort : MonoBehaviour
{
    private void Update ()
    {
        Sort();    
    }

    private void Sort()
    {
        var list = new List<Transform>();
        foreach (Transform child in transform)
        {
            list.Add(child);
        }

        list.Sort(TransformComparable);
        var count = 0;
        foreach (var child in list)
        {
            child.SetSiblingIndex(count);
            count++;
        }
    }

    public int TransformComparable(Transform lhs, Transform rhs)
    {

        if (lhs == rhs) return 0;
        if (lhs == null) return -1;
        if (rhs == null) return 1;

        // Ordinal compares character codes, so "Item10" sorts before "Item2" and uppercase names
        // before lowercase.
        return string.Compare(lhs.name, rhs.name, System.StringComparison.Ordinal);
    }
}
