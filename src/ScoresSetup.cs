/*
 * Scores for burned items and cleared cell contents. GetScore chooses a base value by item kind,
 * scales most kinds by an x2 factor, and passes normal candies to GetNormalScore, which depends on
 * the burn kind.
 */
using UnityEngine;

public static class ScoresSetup {
    public static int NormalCandy = 0;
    public static int SplashBurn = 10;
    public static int StarPerRefillSpell = 30;
    public static SpellKind RefillSpell = SpellKind.Rocket;
    public static int SugarChashMove = 1000;

    public static int GetScore(ItemKind type, BurnKind burnKind, int totalBurned, int index, int x2count) {
        // With no x2 items the factor is 1; otherwise it is twice their count, so 1 gives 2 and 3
        // gives 6.
        var factor = Mathf.Max(1, x2count*2);

        switch (type) {
            case ItemKind.Bomb:
                // Bombs score a flat 300, not scaled by the factor.
                return 300;
            case ItemKind.PetBox:
            case ItemKind.Balloon:
            case ItemKind.Diamond:
                return factor * 1 * 1000;
            case ItemKind.Harvest:
                return factor * 1 * 1000;
            case ItemKind.Normal:
                // For example, a direct burn of 5 with one x2 item scores 2 * (10 * 5) = 100.
                return factor *  GetNormalScore(burnKind, totalBurned, index);
            default:
                // Kinds not listed, such as Key or Lock, log an error and score 0.
                Debug.LogError("Unknown candy type: " + type);
                return 0;
        }
    }

    static int GetNormalScore(BurnKind burnKind, int totalBurned, int index) {
        switch (burnKind) {
            case BurnKind.Direct:
                // Direct burns scale with the number burned, while splash burns give the flat
                // SplashBurn of 10.
                return 10 * totalBurned;
            case BurnKind.Splash:
                return SplashBurn;
            default:
                Debug.LogError("Unknown " + burnKind);
                return 0;
        }
    }

    /// <summary>
    /// Jelly layers and moving jelly give 100 and chocolate gives 10; CellKind.Normal falls to the
    /// default case, which logs an error and returns 0.
    /// </summary>
    public static int GetContentScores(CellKind kind) {
        switch (kind) {
            case CellKind.Jelly:
                return 100;
            case CellKind.Jelly2:
                return 100;
            case CellKind.Jelly3:
                return 100;
            case CellKind.Jelly4:
                return 100;
            case CellKind.MovingJelly:
                return 100;
            case CellKind.Chocolate:
                return 10;
            default:
                Debug.LogError("Unknown " + kind);
                return 0;
        }
    }
}
