using UnityEngine;

/// <summary>
/// Monster pictures by kind (Resources "Versus" + kind + monster); no monster takes the first one.
/// </summary>
public static class VersusImages
{
    public static void SetTexture(UI2DSprite sprite, ref MonsterKind monster, VersusImageKind kind)
    {
        if (monster == MonsterKind.None)
        {
            monster = MonsterKind.Apprentice;
        }
        sprite.sprite2D = Resources.Load<Sprite>("Versus" + kind + monster);
    }
}
