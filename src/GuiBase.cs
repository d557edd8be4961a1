using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared GUI access: the popup parent, the GUI camera, the loading progress and screen maths.
/// </summary>
public static class GuiBase
{
    static GameObject popupParent;
    static float resizeKoef = 1f;

    /// <summary>
    /// A root object of the current scene that holds the popups; it goes with the scene.
    /// </summary>
    public static GameObject GetPopupParent()
    {
        if (!popupParent)
        {
            popupParent = new GameObject("PopupParent");
        }
        return popupParent;
    }

    public static Camera GuiCamera
    {
        get { return Camera.main; }
    }

    public static void ShowProgress()
    {
        MainMenuUi.SetProgress(0f);
    }

    public static void SetProgress(float progress)
    {
        MainMenuUi.SetProgress(progress);
    }

    public static void HideProgress()
    {
        MainMenuUi.HideProgress();
    }

    /// <summary>
    /// Screen width to height.
    /// </summary>
    public static float ScreenSizeKoef()
    {
        return resizeKoef;
    }

    public static void UpdateResizeKoef()
    {
        resizeKoef = (float)Screen.width / Screen.height;
    }

    /// <summary>
    /// Tells the open popups (their UpdateResources) that a resource changed.
    /// </summary>
    public static void UpdateResourceListeners(ResourceType type, string reason)
    {
        Debug.Log("Resource changed: " + type + " (" + reason + ")");
        var popups = new List<GameObject>();
        foreach (Transform child in GetPopupParent().transform)
        {
            popups.Add(child.gameObject);
        }
        foreach (var popup in popups)
        {
            popup.SendMessage("UpdateResources", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Position of t in the space of its root object.
    /// </summary>
    public static Vector3 GetRelativeToRootPosition(Transform t)
    {
        var position = Vector3.zero;
        for (; t.parent != null; t = t.parent)
        {
            position = Vector3.Scale(position, t.localScale) + t.localPosition;
        }
        return position;
    }

    public static Vector2 GetUIPositionFromCameraWorldPosition(Vector3 position)
    {
        return GuiCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(position));
    }

    /// <summary>
    /// Offers to play the given campaign level (MissionPopup); past the last level the game is complete.
    /// At the end of a level the game goes back to the map first and the offer opens there.
    /// </summary>
    public static void ShowReplayThisLevelPopup(CampaignLevelIndex index, Action onClose)
    {
        if (The.gameLogic)
        {
            ScenesLogic.QuitGame();
            Integration.StartCoroutine(ShowOnMap(index, onClose));
            return;
        }
        var levels = CampaignConfig.GetCampaign(index.campaign).Levels;
        if (index.levelIndex > levels.Count)
        {
            CompletedGamePopup.ShowPopup(onClose);
        }
        else
        {
            MissionPopup.ShowPopup(levels[index.levelIndex - 1], onClose, true);
        }
    }

    /// <summary>
    /// The level's scene goes when the map's scene activates; the offer opens then.
    /// </summary>
    static IEnumerator ShowOnMap(CampaignLevelIndex index, Action onClose)
    {
        while (The.gameLogic)
        {
            yield return null;
        }
        ShowReplayThisLevelPopup(index, onClose);
    }
}
