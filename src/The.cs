/*
 * Static access point for the current and next level, game logic, progress, game kind, payment
 * service and setup objects shared across the game.
 */
using UnityEngine;

public static class The
{
    public static AbstractPaymentService paymentService;
    public static LevelConfig nextLevel;
    public static LevelConfig level;
    public static GameLogic gameLogic;
    public static Progress progress;
    public static GameKind gameKind;

    public static SetupPet setup = new SetupPet();
    public static SpellSetup spellSetup = new SpellSetup();

    private static ProjectConfig _config;
    public static ProjectConfig config
    {
        get
        {
            // Loaded from Resources on first access and cached; if the resource is missing the
            // cast yields null and GetComponent throws.
            if (_config == null)
            {
                _config = (Resources.Load("ProjectConfig") as GameObject).GetComponent<ProjectConfig>();
            }
            return _config;
        }
    }

}
