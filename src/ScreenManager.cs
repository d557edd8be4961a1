/*
 * Polls the screen size every frame and calls onScreenSizeChanged when the width or height differs
 * from the last values seen.
 */
using UnityEngine;

/// <summary>
/// Raises onScreenSizeChanged when the screen size changes.
/// </summary>
public class ScreenManager : MonoBehaviour
{
    public OnScreenSizeChange onScreenSizeChanged;
    /// <summary>
    /// These start at zero, so the first frame normally fires the event once.
    /// </summary>
    int width, height;

    void Update()
    {
        if (width != Screen.width || height != Screen.height)
        {
            width = Screen.width;
            height = Screen.height;
            if (onScreenSizeChanged != null)
            {
                onScreenSizeChanged();
            }
        }
    }
}
