// Replacement for NGUI's UISprite (NGUI UI library): an atlas sprite widget; only the sprite's name is kept.
public class UISprite : UIBasicSprite
{
    public string spriteName;
}
