/// <summary>
/// Stand-in for the Google Play store and its sign-in (the default service): a local account,
/// purchases unpaid.
/// </summary>
public class AndroidPlayStore : AbstractPaymentService
{
}
