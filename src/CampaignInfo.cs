/// <summary>
/// Best scores of the completed levels of one campaign, as the server keeps them.
/// </summary>
public class CampaignInfo
{
    public DictionaryFixed<int, int> levelScores;
    public int lastLevel;
}
