/*
 * Opens a popup that clones a hidden template button once for each campaign shown. Clicking checks
 * again that the campaign is unlocked, then closes the popup. It then loads the first unlocked
 * level not yet completed, or the last level when every one is done.
 */
using System;
using UnityEngine;

/// <summary>
/// A button per campaign (unlocked ones unless showLocked); an unlocked one plays its next level.
/// </summary>
public class CampaignSelectionScreen : IngamePopup
{
    public GameObject campaignButton;

    public static void ShowPopup(bool showLocked, Action onClose)
    {
        var popup = Open<CampaignSelectionScreen>(onClose);
        foreach (var campaign in CampaignSetup.Campaigns.Keys)
        {
            if (showLocked || ProgressLogic.IsCampaignUnlocked(campaign))
            {
                popup.AddButton(campaign);
            }
        }
        NGUITools.SetActive(popup.campaignButton, false);
    }

    void AddButton(Campaign campaign)
    {
        var button = NGUITools.AddChild(campaignButton.transform.parent.gameObject, campaignButton);
        button.name = campaign.ToString();
        button.GetComponentInChildren<UILabel>().text = Localization.Get(campaign.ToString());
        // The lambda captures this call's campaign, so each button plays its own campaign.
        UIEventListener.Get(button).onClick = go => Play(campaign);
    }

    void Play(Campaign campaign)
    {
        if (!ProgressLogic.IsCampaignUnlocked(campaign))
        {
            return;
        }
        var levels = CampaignConfig.GetCampaign(campaign).Levels;
        // For example, with levels 1 and 2 completed and 3 unlocked, level 3 is played; when all
        // are completed, the last level is played.
        var level = levels.Find(l => ProgressLogic.IsLevelUnlocked(l) && !ProgressLogic.IsLevelCompleted(l)) ?? levels[levels.Count - 1];
        Close();
        ScenesLogic.LoadLevel(level);
    }
}
