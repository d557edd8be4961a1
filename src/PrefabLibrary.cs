using System;
using UnityEngine;

/// <summary>
/// Popup prefabs live in Resources under the popup's class name.
/// </summary>
public static class PrefabLibrary
{
    public static IngamePopup GetPopup(Type type, bool logMissing = true)
    {
        var prefab = Resources.Load(type.Name) as GameObject;
        var popup = prefab == null ? null : prefab.GetComponent(type) as IngamePopup;
        if (popup == null && logMissing)
        {
            Debug.LogError("No popup prefab: " + type.Name);
        }
        return popup;
    }
}
