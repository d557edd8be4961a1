/// <summary>
/// Spell setup that gives FirstCampaign all nine booster spells, each mapped to 0.
/// </summary>
public class SpellSetup : SpellSetupAbstract {
	public SpellSetup () {
        AvailableSpells = new DictionaryFixed<Campaign, DictionaryFixed<SpellKind, int>> {
            {Campaign.FirstCampaign, new DictionaryFixed<SpellKind, int> {
				{SpellKind.TimeFreeze, 0},
				{SpellKind.AddMoves, 0},
				{SpellKind.AddTime, 0},
				{SpellKind.Killer, 0},
				{SpellKind.MeshMaster, 0},
				{SpellKind.AirBalloon, 0},
				{SpellKind.Key, 0},
				{SpellKind.Rocket, 0},
				{SpellKind.CrossRocket, 0}
			}}
        };
	}
}
