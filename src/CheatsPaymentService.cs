/// <summary>
/// Stand-in for the developers' cheat store: a local account, purchases unpaid.
/// </summary>
public class CheatsPaymentService : AbstractPaymentService
{
}
