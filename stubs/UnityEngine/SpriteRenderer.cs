// Stand-in for UnityEngine.SpriteRenderer (Unity engine): the sprite and tint it would draw.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }
}
