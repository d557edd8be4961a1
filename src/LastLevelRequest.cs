/// <summary>
/// Server request "lastLevel" carrying a campaign level, its completion and score.
/// </summary>
public class LastLevelRequest : ServerRequest
{
    public Campaign campaign;
    public int level;
    public bool completed;
    public int scores;

    public LastLevelRequest() : base("lastLevel") { }
}
