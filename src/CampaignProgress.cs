/// <summary>
/// Progress in one campaign: the levels played (by index from 1) and the highest unlocked index.
/// </summary>
public class CampaignProgress
{
    public DictionaryFixed<int, LevelProgress> levelProgress = new DictionaryFixed<int, LevelProgress>();
    public pint maxUnlockedLevelIndex;
}
