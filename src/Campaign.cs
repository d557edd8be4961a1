/// <summary>
/// Campaign identifiers, where Undefined is an alias of None (0).
/// </summary>
public enum Campaign {
    None,
    Undefined = None,
    FirstCampaign,
}
