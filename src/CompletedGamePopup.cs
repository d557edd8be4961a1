/*
 * Opens the completed-game popup with onClose as its close action.
 */
using System;

public class CompletedGamePopup : IngamePopup
{
    public static void ShowPopup(Action onClose)
    {
        Open<CompletedGamePopup>(onClose);
    }
}
