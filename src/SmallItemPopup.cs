using System;

/// <summary>
/// An icon and a line of text, e.g. what the player just got.
/// </summary>
public class SmallItemPopup : IngamePopup
{
    public UISprite icon;
    public UILabel text;

    public static void ShowPopup(string icon, string text, Action onClose)
    {
        var popup = Open<SmallItemPopup>(onClose);
        popup.icon.spriteName = icon;
        popup.text.text = text;
    }
}
