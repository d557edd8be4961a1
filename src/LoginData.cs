using System.Collections.Generic;

/// <summary>
/// What the sign-in brought: bonuses not shown yet (the ping adds to them).
/// </summary>
public class LoginData
{
    public List<Bonus> bonuses = new List<Bonus>();
}
