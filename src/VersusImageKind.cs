/// <summary>
/// Picture kinds used in VersusImages resource paths; Small is the only one.
/// </summary>
public enum VersusImageKind { Small }
