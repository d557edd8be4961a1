/// <summary>
/// Offers a booster for rubies; with too few rubies the shop opens. castAfterBuy casts the bought booster.
/// </summary>
public class BuySpellPopup : IngamePopup
{
    public UILabel title;
    public UISprite icon;
    public UILabel price;
    /// <summary>
    /// The booster on offer, set by ShowPopup before Buy can run.
    /// </summary>
    SpellKind spell;
    bool castAfterBuy;

    public static void ShowPopup(SpellKind spell, bool castAfterBuy)
    {
        var popup = Open<BuySpellPopup>(null);
        popup.spell = spell;
        popup.castAfterBuy = castAfterBuy;
        popup.title.text = Localization.Get(spell.ToString());
        popup.icon.spriteName = "Booster" + spell;
        popup.price.text = RubySetup.GetBoosterPrice(spell) + " [ruby]";
    }

    public void Buy()
    {
        // When Consume reports failure, the ruby shop opens on top and this popup stays open.
        if (!Wealth.Consume(WealthType.RUBIES, RubySetup.GetBoosterPrice(spell), TransactionType.PurchaseBooster))
        {
            BuyScreenNew.ShowPopup();
            return;
        }
        // The purchase adds RubySetup's pack count of the booster. The popup closes before the
        // optional cast.
        GlobalLogic.AddBoosters(spell, RubySetup.GetBoosterCount(spell));
        Close();
        if (castAfterBuy)
        {
            The.gameLogic.CastBooster(spell);
        }
    }
}
