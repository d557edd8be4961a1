// Stand-in for UnityEngine.SpriteRenderer (Unity engine): the sprite it would draw.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }
}
