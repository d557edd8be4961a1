// Replacement for NGUI's UIBasicSprite (NGUI UI library): the base of sprite widgets and its drawing-mode enums.
public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public enum AdvancedType { Invisible, Sliced, Tiled }
}
