/// <summary>
/// The settings of the partner (store platform) the game runs for.
/// </summary>
public class PartnerConfig
{
}
