// Replacement for NGUI's UIPanel (NGUI UI library): a group of widgets with its own alpha.
public class UIPanel : UIRect
{
    public override float alpha { get; set; } = 1f;
}
