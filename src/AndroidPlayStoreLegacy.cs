/// <summary>
/// Stand-in for the old Play Store sign-in that finds the legacy server save: a local account.
/// </summary>
public class AndroidPlayStoreLegacy : AndroidPlayStore
{
}
