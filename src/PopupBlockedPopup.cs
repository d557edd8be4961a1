/*
 * Opens the popup and keeps the latest one in a static field.
 */
using System;

public class PopupBlockedPopup : IngamePopup
{
    public static PopupBlockedPopup popupBlockedPopup;

    public static void ShowPopup(Action onClose = null)
    {
        popupBlockedPopup = Open<PopupBlockedPopup>(onClose);
    }
}
