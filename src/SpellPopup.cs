/// <summary>
/// A booster the player has: Use casts it.
/// </summary>
public class SpellPopup : IngamePopup
{
    public UILabel title;
    public UISprite icon;
    SpellKind spell;

    public static void ShowPopup(SpellKind spell)
    {
        var popup = Open<SpellPopup>(null);
        popup.spell = spell;
        popup.title.text = Localization.Get(spell.ToString());
        popup.icon.spriteName = "Booster" + spell;
    }

    public void Use()
    {
        Close();
        The.gameLogic.CastBooster(spell);
    }
}
