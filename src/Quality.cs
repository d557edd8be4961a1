/// <summary>
/// Quality levels; Fantastic is the only value defined.
/// </summary>
public enum Quality { Fantastic }
