/// <summary>
/// Stand-in for the Facebook login: a local account; keeps the local save it took over with.
/// </summary>
public class FacebookPlugin : AbstractPaymentService
{
    public Progress localProgress;
    public string localHash;

    public void SetProgress(Progress progress, string hash)
    {
        localProgress = progress;
        localHash = hash;
    }

    public override PartnerKind GetPartnerKind()
    {
        return PartnerKind.Facebook;
    }
}
