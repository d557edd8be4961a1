/// <summary>
/// Kinds of player resources, four in all.
/// </summary>
public enum ResourceType { Star, Gold, Ruby, Friends }
