/*
 * Holds replaceable static hooks through which integration code reaches game UI and logic. Most
 * defaults only log an error or refresh a resource listener. ShowMergeDialog and UpdateMergeDialog
 * start null, and Integration.Init throws if ShowGiftsAndBonusesPopup or OnRubiesChanged has been
 * set to null.
 */
using System;
using UnityEngine;

public static class IntegrationCallbacks
{
    /// <summary>
    /// onCloseAction defaults to null, and the default ShowPopup only logs the popup kind.
    /// </summary>
    public delegate void ShowPopupAction(PopupKind popupKind, Action onCloseAction = null);

    public static Action OnRubiesChanged = () => { GuiBase.UpdateResourceListeners(ResourceType.Ruby, "Default IntegrationCallbacks.OnRubiesChanged"); };
    public static Action ShowGiftsAndBonusesPopup = GlobalLogic.ShowGiftsAndBonusesPopup;
    public static Action<string, string, Action, Action> ShowMergeDialog = null;
    public static Action<string> UpdateMergeDialog = null;
    public static Action SyncAllLoginButtons = () => { Debug.LogError("SyncAllLoginButtons"); };
    public static Action<string> OnLoginFailed = (s) => { Debug.LogError("OnLoginFailed " + s); };
    public static Action<string> OnConnectionFailed = (s) => { Debug.LogError("OnConnectionFailed " + s); };
    public static Action OnLoadFromBackup = () => { Debug.LogError("OnLoadFromBackup"); };
    public static Action OnFriendsReceived = () => { GuiBase.UpdateResourceListeners(ResourceType.Friends, "Default IntegrationCallbacks.OnFriendsReceived"); };
    public static Action OnPaymentSystemInit = () => { Debug.LogError("OnPaymentSystemInit"); };
    public static Action OnProgressReady = () => { Debug.LogError("OnProgressReady"); };
    /// <summary>
    /// The default does nothing.
    /// </summary>
    public static Action OnLiveGained = () => { };

    public static ShowPopupAction ShowPopup = (PopupKind kind, Action action) => { Debug.LogError("Failed to show popup: " + kind); };
}
