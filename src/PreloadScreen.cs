using System;
using UnityEngine;

/// <summary>
/// Loads a scene (by name when sceneName is given) while setProgress shows the progress.
/// </summary>
public static class PreloadScreen
{
    public static void Load(int scene, string sceneName, Action<float> setProgress, MonoBehaviour owner)
    {
        if (sceneName != null)
        {
            ScenesLogic.LoadScene(sceneName, setProgress, owner);
        }
        else
        {
            ScenesLogic.LoadScene(scene, setProgress, owner);
        }
    }
}
