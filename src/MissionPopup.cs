using System;
using UnityEngine;

/// <summary>
/// A level's number, goal and map; with play on, its Play button loads the level.
/// </summary>
public class MissionPopup : IngamePopup
{
    public UILabel title;
    public UILabel text;
    public GameObject playButton;
    public GameObject leaderboardButton;
    public Minimap minimap;
    LevelConfig level;

    public static void ShowPopup(LevelConfig level, Action onClose, bool play = false)
    {
        var popup = Open<MissionPopup>(onClose);
        popup.level = level;
        popup.title.text = string.Format(Localization.Get("LevelN"), CampaignLevelIndex.GetLevelNumber(level));
        popup.text.text = level.GetShortTargetText();
        popup.minimap.SetLevelConfig(level);
        NGUITools.SetActive(popup.playButton, play);
        NGUITools.SetActive(popup.leaderboardButton, Integration.EnabledLeaderboards());
    }

    public void Play()
    {
        // The level loads at once: what onClose opens is for a player who stays.
        onClose = null;
        Close();
        ScenesLogic.LoadLevel(level);
    }

    public void ShowLeaderboard()
    {
        Integration.ShowLeaderboard(level.Campaign, level.Index);
    }
}
