/*
 * Holds a start level per spell for each campaign; GetStartLevel looks up campaign then spell, and
 * when either key is missing it logs an error and returns 0.
 */
using UnityEngine;

public class SpellSetupAbstract {
    public DictionaryFixed<Campaign, DictionaryFixed<SpellKind, int>> AvailableSpells;

    public int GetStartLevel(Campaign campaign, SpellKind spell) {
        DictionaryFixed<SpellKind, int> dicForCampaign;
        int startLevel = 0;
        if (AvailableSpells.TryGetValue(campaign, out dicForCampaign) && dicForCampaign.TryGetValue(spell, out startLevel)) {
            return startLevel;
        }
        Debug.LogError("No spell in SpellSetup " + spell + " for campaign " + campaign);
        return 0;
    }
}
