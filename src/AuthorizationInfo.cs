/// <summary>
/// An account: its user id and the partner it signed in with.
/// </summary>
public class AuthorizationInfo
{
    public string uid;
    public PartnerKind partner;

    public AuthorizationInfo(string uid, PartnerKind partner)
    {
        this.uid = uid;
        this.partner = partner;
    }

    public PartnerKind GetPartnerKind()
    {
        return partner;
    }
}
