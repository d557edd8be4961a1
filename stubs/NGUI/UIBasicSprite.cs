// Replacement for NGUI's UIBasicSprite (NGUI UI library): the base of sprite widgets and its drawing-mode enums.
public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Sliced, Filled }
    public enum AdvancedType { Sliced }
}
