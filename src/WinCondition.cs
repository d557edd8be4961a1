/// <summary>
/// Kinds of level goals, from reaching scores to clearing or collecting items.
/// </summary>
public enum WinCondition { None, Scores, DestroyTargetItems, DestroyAllJelly, DestroyAllChocolate, DestroyAllMovingJelly, CollectTargetItems, ShowTargetItems }
