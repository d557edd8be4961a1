/// <summary>
/// Stand-in for the Google Play store (the default service): a local account, purchases unpaid.
/// </summary>
public class AndroidPlayStore : AbstractPaymentService
{
}
