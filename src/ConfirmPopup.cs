using System;

/// <summary>
/// A question: its button runs yes, closing it otherwise runs no.
/// </summary>
public class ConfirmPopup : IngamePopup
{
    public UILabel text;
    public UILabel buttonLabel;
    Action yes;

    public static void ShowPopup(string text, string button, Action yes, Action no)
    {
        var popup = Open<ConfirmPopup>(no);
        popup.yes = yes;
        popup.text.text = text;
        if (!string.IsNullOrEmpty(button))
        {
            popup.buttonLabel.text = button;
        }
    }

    public void Yes()
    {
        onClose = yes;
        Close();
    }
}
