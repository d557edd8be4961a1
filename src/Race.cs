/// <summary>
/// Races that Setup.AllowedRaces lists; only None is defined.
/// </summary>
public enum Race { None }
