/// <summary>
/// The partner (store platform) the game runs for: the Play Store unless switched.
/// </summary>
public static class PartnerSetup
{
    public static PartnerKind partner = PartnerKind.PlaystoreAndroid;
    public static PartnerConfig currentPartnerConfig = new PartnerConfig();

    public static void SetPartner(PartnerKind kind)
    {
        partner = kind;
    }
}
