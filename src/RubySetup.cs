/*
 * Economy constants: booster prices and counts, life and resurrect costs, exchange ratios, and
 * gold and star packs. The static constructor indexes the pack lists into dictionaries, and
 * GoldPackConfig computes the bonus part of a gold pack using RubiesToGoldRatio.
 */
using System.Collections.Generic;

public class GoldPackConfig
{
    public GoldPack Pack;
    public int Gold;
    public int Ruby;

    public int GetBonusGold()
    {
        // This is the gold above the plain ruby conversion: for 50 rubies and 52500 gold, 52500 -
        // 1000*50 = 2500.
        return Gold - RubySetup.RubiesToGoldRatio*Ruby;
    }
}

public static class RubySetup {
	/// <summary>
	/// Integer division gives 1800.
	/// </summary>
	public const int LifeIncomeDelay = 3600/2;
    public static int CampaignUnlockerPrice = 0;

    public static int MaxLives = 5;
    /// <summary>
    /// 60*60*24 gives 86400.
    /// </summary>
    public static float GiftsInterval = 60 * 60 * 24;

    public static DictionaryFixed<SpellKind, int> BoosterPrice = new DictionaryFixed<SpellKind, int> {
        {SpellKind.TimeFreeze, 15},
		{SpellKind.AddMoves, 15},
		{SpellKind.AddTime, 15},
		{SpellKind.Killer, 30},
		{SpellKind.MeshMaster, 30},
		{SpellKind.AirBalloon, 30},
		{SpellKind.Key, 30},
		{SpellKind.Rocket, 15},
		{SpellKind.CrossRocket, 15},
	};

	public static DictionaryFixed<SpellKind, int> BoosterCount = new DictionaryFixed<SpellKind, int> {
		{SpellKind.TimeFreeze, 1},
		{SpellKind.AddMoves, 1},
		{SpellKind.AddTime, 1},
		{SpellKind.Killer, 1},
		{SpellKind.MeshMaster, 1},
		{SpellKind.AirBalloon, 1},
		{SpellKind.Key, 1},
		{SpellKind.Rocket, 1},
		{SpellKind.CrossRocket, 1},
	};

    public static int ResurrectPriceRuby = 5;
    public static int StarToRubyRatio = 5;
    public static int LifeToRubyRatio = 5;
    public static int RubiesToGoldRatio = 1000;
	public static int WealthUpdateTimeout = 5;
    /// <summary>
    /// The first entry sets no Pack, so it is keyed under the enum default Pack25.
    /// </summary>
    public static List<GoldPackConfig> GoldExchangeRates = new List<GoldPackConfig>
    {
        {new GoldPackConfig {Gold = 25000, Ruby = 25}},
        {new GoldPackConfig {Pack = GoldPack.Pack50, Gold = 52500, Ruby = 50}},
        {new GoldPackConfig {Pack = GoldPack.Pack100, Gold = 110000, Ruby = 100}},
        {new GoldPackConfig {Pack = GoldPack.Pack200, Gold = 230000, Ruby = 200}},
        {new GoldPackConfig {Pack = GoldPack.Pack500, Gold = 600000, Ruby = 500}},
        {new GoldPackConfig {Pack = GoldPack.Pack1000, Gold = 1250000, Ruby = 1000}},
    };

    /// <summary>
    /// Each pair maps its first number to its second, for example 2 to 10 and 100 to 400.
    /// </summary>
    public static List<KeyValuePair<int, int>> StarsExchangeRates = new List<KeyValuePair<int, int>>
    {
        {new KeyValuePair<int, int>(2, 10)},
        {new KeyValuePair<int, int>(5, 25)},
        {new KeyValuePair<int, int>(10, 50)},
        {new KeyValuePair<int, int>(20, 100)},
        {new KeyValuePair<int, int>(30, 150)},
        {new KeyValuePair<int, int>(100, 400)},
    };

    public static DictionaryFixed<int, int> StarsExchangeRatesDict = new DictionaryFixed<int, int>(); 
    public static DictionaryFixed<GoldPack, GoldPackConfig> GoldExchangeRatesDict = new DictionaryFixed<GoldPack, GoldPackConfig>(); 

	/// <summary>
	/// Field initializers run before this body, so both source lists already exist when they are
	/// copied.
	/// </summary>
	static RubySetup() {
        foreach (var pack in GoldExchangeRates)
        {
            GoldExchangeRatesDict.Add(pack.Pack, pack);
        }

        foreach (var ratio in StarsExchangeRates)
        {
            StarsExchangeRatesDict.Add(ratio.Key, ratio.Value);
        }
    }


    public static int GetBoosterCount(SpellKind spellKind) {
        // A spell missing from BoosterCount yields 0 instead of throwing.
        if (!BoosterCount.ContainsKey(spellKind))
            return 0;
        return BoosterCount[spellKind];
    }

	public static int GetBoosterPrice(SpellKind spellKind) {
        // A spell missing from BoosterPrice yields 0, which means free.
        if (!BoosterPrice.ContainsKey(spellKind))
            return 0;
        return BoosterPrice[spellKind];
	}

    /// <summary>
    /// Always declines a fast purchase and reports premium_account as the purchase kind.
    /// </summary>
    public static bool UseFastPurchase(SpellKind spellKind, out PurchaseKind type) {
        type = PurchaseKind.premium_account;
        return false;
    }
}
