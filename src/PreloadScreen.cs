using System;
using UnityEngine;

/// <summary>
/// Loads a scene while setProgress shows the progress.
/// </summary>
public static class PreloadScreen
{
    public static void Load(int scene, string sceneName, Action<float> setProgress, MonoBehaviour owner)
    {
        ScenesLogic.LoadScene(scene, setProgress, owner);
    }
}
