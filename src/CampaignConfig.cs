/*
 * Holds one campaign's settings and loads its levels on demand from a text resource named after
 * the campaign. Each level becomes an inactive LevelConfig object that survives scene loads,
 * numbered from 1 in file order. GetCampaign returns one shared empty config for an unknown
 * campaign. Its LevelCount of 0 keeps its Levels list empty.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// A campaign's settings; its levels come from the text Levels{Campaign}, separated by "---" lines.
/// </summary>
public class CampaignConfig {
	public Campaign Campaign;
	public List<MusicTrackKind> MusicTrack;
	public List<Campaign> Requirements = new List<Campaign>();
	public LevelRequirements levelRequirements = new LevelRequirements();
	public int LevelCount;
	public lfloat DynamicDifficultyFailInterval;
	public lfloat DynamicDifficultyBonus;

	static CampaignConfig empty = new CampaignConfig();

	List<LevelConfig> levels = new List<LevelConfig>();

	/// <summary>
	/// Loaded at the first read, and again if the loaded levels were destroyed.
	/// </summary>
	public List<LevelConfig> Levels {
		get {
			// Also reloads when the first level object has been destroyed, because Unity compares
			// a destroyed object equal to null.
			if (LevelCount > 0 && (levels.Count == 0 || levels[0] == null)) {
				LoadLevels();
			}
			return levels;
		}
		set { levels = value; }
	}

	void LoadLevels() {
		levels.Clear();
		var text = Resources.Load<TextAsset>("Levels" + Campaign).text;
		// Splits at lines that hold exactly "---" (an optional carriage return allowed). Blank
		// parts are skipped, so "A\n---\nB" gives two levels and a leading separator adds none.
		foreach (var part in Regex.Split(text, "^---\r?$", RegexOptions.Multiline)) {
			if (part.Trim().Length == 0) continue;
			var go = new GameObject("Level" + Campaign + (levels.Count + 1));
			go.SetActive(false);
			// Kept across scene loads and inactive, so the level objects only carry data.
			Object.DontDestroyOnLoad(go);
			var level = go.AddComponent<LevelConfig>();
			LevelConfig.Deserialize(part, level);
			level.Campaign = Campaign;
			level.Index = levels.Count + 1;
			levels.Add(level);
		}
	}

	public static CampaignConfig GetCampaign(Campaign campaign) {
		CampaignConfig config;
		return CampaignSetup.Campaigns.TryGetValue(campaign, out config) ? config : empty;
	}

	public int GetLevelCount() {
		return LevelCount;
	}

	public bool IsUnlockedByDefault() {
		return Requirements.Count == 0;
	}
}
