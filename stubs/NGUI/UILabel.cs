// Replacement for NGUI's UILabel (NGUI UI library): a text widget holding its text, size and colours.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum DeformationStyle { None, Radial, RadialPlain, Wave, Sin, Vertical, Squeez, RandomRotate }

    public string text = "";
    public int fontSize = 16;
    public Color effectColor = Color.black, gradientBottom = new Color(0.7f, 0.7f, 0.7f);
}
