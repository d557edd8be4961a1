/*
 * These tests check values read from the project setup tables and small helpers. They cover the
 * version and rating flow, the race preference mapping, the score formula, prices and start
 * levels, target matching and the key-value parser. Every test starts from TestGame.Reset.
 */
using System;
using UnityEngine;
using Xunit;

public class ConfigTests
{
    [Fact]
    public void ProjectConfigFeedsVersionAndRateLink()
    {
        TestGame.Reset();
        Assert.Equal("1.0.1", The.config.FullVersion);
        Assert.Equal("puzzle", The.config.gameGroup);
        RateGamePopup.ShowPopup();
        EngineLoop.Step(0.1f);
        GameHost.Find("RateGamePopup(Clone)/Yes").SendMessage("OnClick");
        // Answering Yes in the rating popup opens the store page for the game's package and stores
        // 1 under the rated key.
        Assert.Contains("market://details?id=com.example.puzzle", Application.openedURLs);
        Assert.Equal(1, PlayerPrefs.GetInt("rated"));
    }

    [Fact]
    public void RacesComeFromPrefsAndMapToMonsters()
    {
        TestGame.Reset();
        var race = (Race)7;
        // Race 7 is set up as the only allowed race and is mapped to the Artisan monster.
        The.setup = new SetupPet { AllowedRaces = { race } };
        EnumHelper.RaceMonsterKinds[race] = MonsterKind.Artisan;
        Assert.Equal("Random", Races.RaceKey(Race.None));
        Assert.Equal("Random", Races.RaceString(Race.None));
        Assert.Equal(Race.None, Races.GetRaceFromPrefs("race"));
        PlayerPrefs.SetInt("race", 1);
        // With one allowed race, a stored value of 1 yields it. A value of 2 and a missing key
        // both give None.
        Assert.Equal(race, Races.GetRaceFromPrefs("race"));
        PlayerPrefs.SetInt("race", 2);
        Assert.Equal(Race.None, Races.GetRaceFromPrefs("race"));
        Assert.Equal(MonsterKind.Artisan, Races.RaceMonster(race));
        // Race 8 has no monster mapping and None is not mapped either, so both give
        // MonsterKind.None.
        Assert.Equal(MonsterKind.None, Races.RaceMonster((Race)8));
        Assert.Equal(MonsterKind.None, Races.RaceMonster(Race.None));
    }

    /// <summary>
    /// Each row gives the item kind, the burn kind, the burned count, the x2 count and the expected
    /// score. For Normal with 3 burned, a direct burn with one x2 scores 60 while a splash without
    /// x2 scores 10. Obstacles always score 0.
    /// </summary>
    [Theory]
    [InlineData(ItemKind.Bomb, BurnKind.Direct, 5, 3, 300)]
    [InlineData(ItemKind.PetBox, BurnKind.Direct, 1, 0, 1000)]
    [InlineData(ItemKind.Harvest, BurnKind.Splash, 1, 3, 6000)]
    [InlineData(ItemKind.Normal, BurnKind.Direct, 3, 1, 60)]
    [InlineData(ItemKind.Normal, BurnKind.Splash, 3, 0, 10)]
    [InlineData(ItemKind.Obstacle, BurnKind.Direct, 3, 0, 0)]
    public void ScoresByItemBurnAndX2(ItemKind kind, BurnKind burn, int burned, int x2, int score)
    {
        TestGame.Reset();
        Assert.Equal(score, ScoresSetup.GetScore(kind, burn, burned, 0, x2));
    }

    [Fact]
    public void ContentPricesAndStartTables()
    {
        TestGame.Reset();
        Assert.Equal(100, ScoresSetup.GetContentScores(CellKind.Jelly3));
        Assert.Equal(10, ScoresSetup.GetContentScores(CellKind.Chocolate));
        Assert.Equal(0, ScoresSetup.GetContentScores(CellKind.Normal));
        Assert.Equal(30, RubySetup.GetBoosterPrice(SpellKind.Killer));
        // For every table, SpellKind.None has no entry and reads as 0.
        Assert.Equal(0, RubySetup.GetBoosterPrice(SpellKind.None));
        Assert.Equal(1, RubySetup.GetBoosterCount(SpellKind.AddMoves));
        Assert.Equal(0, RubySetup.GetBoosterCount(SpellKind.None));
        Assert.Equal(2500, RubySetup.GoldExchangeRatesDict[GoldPack.Pack50].GetBonusGold());
        Assert.Equal(0, RubySetup.GoldExchangeRatesDict[GoldPack.Pack25].GetBonusGold());
        Assert.Equal(400, RubySetup.StarsExchangeRatesDict[100]);
        The.spellSetup = new SpellSetup();
        The.spellSetup.AvailableSpells[Campaign.FirstCampaign][SpellKind.Rocket] = 4;
        // A start level set directly in the spell table is returned as is. An unknown campaign or
        // spell gives 0.
        Assert.Equal(4, The.spellSetup.GetStartLevel(Campaign.FirstCampaign, SpellKind.Rocket));
        Assert.Equal(0, The.spellSetup.GetStartLevel(Campaign.None, SpellKind.Rocket));
        Assert.Equal(0, The.spellSetup.GetStartLevel(Campaign.FirstCampaign, SpellKind.None));
        Assert.Equal(new[] { Campaign.FirstCampaign }, CampaignSetup.GetUnlockedByDefaultCampaigns().ConvertAll(c => c.Campaign));
    }

    /// <summary>
    /// A Random target colour accepts any colour. A Normal target accepts a NormalX2 piece of the
    /// same colour, but a NormalX2 target rejects a plain Normal.
    /// </summary>
    [Theory]
    [InlineData(ItemKind.Normal, ColorKind.Red1, ItemKind.Normal, ColorKind.Red1, true)]
    [InlineData(ItemKind.Normal, ColorKind.Red1, ItemKind.NormalX2, ColorKind.Red1, true)]
    [InlineData(ItemKind.Normal, ColorKind.Random, ItemKind.Normal, ColorKind.Green0, true)]
    [InlineData(ItemKind.Normal, ColorKind.Red1, ItemKind.Normal, ColorKind.Green0, false)]
    [InlineData(ItemKind.NormalX2, ColorKind.Red1, ItemKind.Normal, ColorKind.Red1, false)]
    public void CandyFitsTarget(ItemKind target, ColorKind targetColor, ItemKind item, ColorKind color, bool fits)
    {
        TestGame.Reset();
        Assert.Equal(fits, CandyHelper.Fit(new ItemCount { ItemKind = target, Color = targetColor, Count = 1 }, item, color));
    }

    [Fact]
    public void DictionaryParserTrimsSkipsAndRejectsRepeats()
    {
        TestGame.Reset();
        // The parser trims spaces around keys and values and accepts CRLF endings. It skips blank
        // lines and lines without exactly two fields, so only a and b survive.
        var dict = DictionaryParser.Parse(" a , 1 \r\nbad line\n\nx,y,z\nb,2");
        Assert.Equal(2, dict.Count);
        Assert.Equal("1", dict["a"]);
        Assert.Equal("2", dict["b"]);
        Assert.Null(DictionaryParser.Parse(null));
        Assert.Empty(DictionaryParser.Parse(""));
        // Null input returns null and empty input returns an empty dictionary. A repeated key
        // throws ArgumentException.
        Assert.Throws<ArgumentException>(() => DictionaryParser.Parse("a,1\na,2"));
    }
}
