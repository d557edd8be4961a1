/// <summary>
/// Fits a button's background to its label.
/// </summary>
public static class LabelSizeListener
{
    public static void SetButtonSize(UISprite sprite, UILabel label)
    {
        sprite.width = label.width + 40;
    }
}
