using System;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
///     Структура, хранящая место уровня в кампании
/// </summary>
public class CampaignLevelIndex
{
    /// <summary>
    ///     Кампания - класс уровня
    /// </summary>
    public Campaign campaign;

    /// <summary>
    ///     Номер уровня в кампании
    /// </summary>
    public int levelIndex;

    private CampaignLevelIndex(Campaign newcampaign, int newlevelIndex)
    {
        campaign = newcampaign;
        levelIndex = newlevelIndex;
    }

    /// <summary>
    ///     Получение типа кампании по порядковому номеру уровня
    /// </summary>
    /// <param name="index">Номер уровня</param>
    /// <returns>Кампания и номер уровня в кампании</returns>
    public static CampaignLevelIndex GetCampaignLevelIndex(int index)
    {
        // The incoming number is global across all campaigns and starts at 1, so it has to be
        // reduced campaign by campaign.
        int levelIndex = index;
        Array campaigns = Enum.GetValues(typeof(Campaign));
        // Campaigns are walked in enum declaration order, which fixes the order in which they make
        // up the global numbering.
        foreach (Campaign campaign in campaigns)
        {
            // Campaigns with no config are skipped and add no levels to the numbering.
            if (CampaignSetup.Campaigns.ContainsKey(campaign))
            {
                CampaignConfig campaignConfig = CampaignSetup.Campaigns[campaign];
                int count = campaignConfig.GetLevelCount();
                // Uses >= so the last level of a campaign stays in it. With counts 10 and 15,
                // index 10 maps to the first campaign #10, and index 11 maps to the second
                // campaign #1.
                if (count >= levelIndex)
                {
                    return new CampaignLevelIndex(campaign, levelIndex);
                }
                // The index becomes relative to the next configured campaign.
                levelIndex -= count;
            }
        }  
        // This is reached when the index is past the total of all configured levels.
        Debug.LogError("not possible level for index:" + index + " (maybe user got newer game with new levels?)");
        return null;
    }

    /// <summary>
    ///     Выдача порядкового номера уровня по конфигурации уровня
    /// </summary>
    /// <param name="levelConfig">Конфигурация уровня</param>
    /// <returns>Порядковый номер уровня</returns>
    public static int GetLevelNumber(LevelConfig levelConfig)
    {
        return GetLevelNumber(levelConfig.Campaign, levelConfig.Index);
    }

    /// <summary>
    ///     Выдача порядкового номера уровня 
    /// </summary>
    /// <param name="campaign">Кампания</param>
    /// <param name="indexInCampaign">Уровень</param>
    /// <returns>Порядковый номер уровня</returns>
    public static int GetLevelNumber(Campaign campaign, int indexInCampaign)
    {
        //Проверяем наличие кампании с указанным номером. Проверяем существования уровня с указанным номером
        if (!CampaignSetup.Campaigns.ContainsKey(campaign))
        {
            Debug.LogError("No such campaign:" + campaign + " with index: " + indexInCampaign);
            return 0;
        }

        // Only the upper bound is checked. An index of zero or below is not rejected here.
        int lvlCount = CampaignSetup.Campaigns[campaign].LevelCount;
        if (indexInCampaign > lvlCount)
        {
            Debug.LogError("Wrong level index " + indexInCampaign + " for campaign " + campaign + " " + lvlCount);
            return 0;
        }

        //Определяем номер уровня
        var index = 0;
        // This must walk the same enum order as GetCampaignLevelIndex so that the two conversions
        // stay inverse to each other.
        foreach (Campaign campaignType in Enum.GetValues(typeof(Campaign)))
        {
	        CampaignConfig campaignConfig;
	        if (CampaignSetup.Campaigns.TryGetValue(campaignType, out campaignConfig))
	        {
		        // Every configured campaign declared earlier adds its full level count. With
		        // counts 10 and 15, the second campaign #3 gives 13.
		        if (campaignType < campaign)
		        {
			        index += campaignConfig.LevelCount;
                }
		        else if (campaignType == campaign)
		        {
			        return index + indexInCampaign;
                }
	        }
        }

        Debug.LogError("Failed to fetch campaign " + campaign + " with index: " + indexInCampaign);
        return 0;
    }

    public override string ToString()
    {
        return campaign + " - #" + levelIndex;
    }

    /// <summary>
    ///     Конвертация конфигурации уровня в структуру расчета уровня в кампании
    /// </summary>
    public static CampaignLevelIndex ConvertLevelConfig(LevelConfig level)
    {
        return new CampaignLevelIndex(level.Campaign, level.Index);
    }

    /// <summary>
    ///     Конвертация кампании и номера уровня в кампании в структуру конфигурации уровня
    /// </summary>
    public static CampaignLevelIndex GetPrevLevelIndex(Campaign newcampaign, int newlevelIndex)
    {
        // Level 1 steps back to the last level of the previous campaign. Null is returned when
        // there is no previous campaign.
        if (newlevelIndex == 1)
        {
            var campaign = EnumHelper.GetPrevCampaign(newcampaign);
            return campaign == Campaign.Undefined ? null : new CampaignLevelIndex(campaign, CampaignSetup.Campaigns[campaign].GetLevelCount());
        }
        return new CampaignLevelIndex(newcampaign, newlevelIndex - 1);
    }

    /// <summary>
    ///     Конвертация кампании и номера уровня в кампании в структуру конфигурации уровня
    /// </summary>
    public static CampaignLevelIndex GetPrevLevelIndex(LevelConfig level)
    {
        return GetPrevLevelIndex(level.Campaign, level.Index);
    }

    /// <summary>
    ///     Конвертация кампании и номера уровня в кампании в структуру конфигурации уровня
    /// </summary>
    public static CampaignLevelIndex GetNextLevelConfig(LevelConfig level)
    {
        return GetNextLevelConfig(level.Campaign, level.Index);
    }

    /// <summary>
    ///     Конвертация кампании и номера уровня в кампании в структуру конфигурации уровня
    /// </summary>
    public static CampaignLevelIndex GetNextLevelConfig(Campaign campaign, int index)
    {
        // There is no bound check here, so the result can point past the last level of the
        // campaign.
        return new CampaignLevelIndex(campaign, index + 1);
    }

    /// <summary>
    ///     Верификация текущего номера уровня
    /// </summary>
    /// <param name="newcampaign">Текущая кампания</param>
    /// <param name="newlevelIndex">Текущий уровень</param>
    /// <returns>Соответствующая структура</returns>
    public static CampaignLevelIndex ConstructCorrectLevelIndex(Campaign newcampaign, int newlevelIndex)
    {
        //Если нулевая кампания и нулевой уровень вернуть null
        if (newcampaign == Campaign.Undefined && newlevelIndex == 0)
        {
            return null;
        }
        Campaign campaign = newcampaign;
        int levelIndex = newlevelIndex;
        //Если в текущей кампании нет уровней
        if (levelIndex == 0 && campaign > Campaign.Undefined)
        {
            campaign = EnumHelper.GetPrevCampaign(campaign);
            if (campaign > Campaign.Undefined)
            {
                levelIndex = CampaignConfig.GetCampaign(campaign).LevelCount;
            }
        }
        //Если текущий уровень не принадлежит текущей кампании
        while (levelIndex > CampaignConfig.GetCampaign(campaign).LevelCount)
        {
            levelIndex -= CampaignConfig.GetCampaign(campaign).LevelCount;
            campaign = EnumHelper.GetNextCampaign(campaign);
            //Если нет текущей кампании вернуть null
            if (campaign == Campaign.Undefined)
            {
                return null;
            }
        }
        return new CampaignLevelIndex(campaign, levelIndex);
    }

    /// <summary>
    ///     Верификация "верного" уровня на текущий момент
    /// </summary>
    /// <param name="newcampaign">Текущая кампания</param>
    /// <param name="newlevelIndex">Текущий уровень</param>
    /// <returns>Соответствующая структура</returns>
    public static CampaignLevelIndex ConstructValidLevelIndex(Campaign newcampaign, int newlevelIndex)
    {
        //Если нулевая кампания и нулевой уровень вернуть null
        if (newcampaign == Campaign.Undefined && newlevelIndex == 0)
        {
            return null;
        }
        Campaign campaign = newcampaign;
        int levelIndex = newlevelIndex;
        //Если в текущей кампании нет уровней
        if (levelIndex == 0 && campaign > Campaign.Undefined)
        {
            campaign = EnumHelper.GetPrevCampaign(campaign);
            if (campaign > Campaign.Undefined)
            {
                levelIndex = CampaignConfig.GetCampaign(campaign).LevelCount;
            }
        }
        //Если текущий уровень не принадлежит текущей кампании
        while (levelIndex > CampaignConfig.GetCampaign(campaign).LevelCount)
        {
            levelIndex -= CampaignConfig.GetCampaign(campaign).LevelCount;
            // The campaign is kept so that overflow can clamp to the last level of the last
            // campaign.
            var oldCampaign = campaign;
            campaign = EnumHelper.GetNextCampaign(campaign);
            // Если нет текущей кампании вернуть последнюю кампанию из возможных
            if (campaign == Campaign.Undefined)
            {
                return new CampaignLevelIndex(oldCampaign, CampaignConfig.GetCampaign(oldCampaign).LevelCount);
            }
        }
        return new CampaignLevelIndex(campaign, levelIndex);
    }
}
