/// <summary>
/// Whether something is locked, unlocked, or blocked by unmet requirements.
/// </summary>
public enum UnlockState { Locked, Unlocked, RequirementsNotMet }
