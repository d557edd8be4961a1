// Replacement for NGUI's UIWidget (NGUI UI library): an element's colour, alpha and size; it draws nothing.
using UnityEngine;

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int width = 100, height = 100;

    public override float alpha { get => color.a; set => color.a = value; }

    public void MakePixelPerfect() { }
}
