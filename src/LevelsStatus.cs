/// <summary>
/// Per-campaign CampaignInfo map that SaveRequest sends alongside the save text.
/// </summary>
public class LevelsStatus
{
    public DictionaryFixed<Campaign, CampaignInfo> levels;
}
