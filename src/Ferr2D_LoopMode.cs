/// <summary>
/// Defines what to do when a player comes to the end
/// [Stop] Stops the player (basically just doesn't loop)
/// [Loop] Appends the player's initial waypoint to the end (still mostly causes issue, but looks more correct)
/// [Next] Appends a waypoint of where the player originally started so it forces a more proper loop. (Despite being a poor name this is the much superior option)
/// </summary>
public enum Ferr2D_LoopMode
{
	/// <summary>
	/// Next is the preferred way to loop.
	/// </summary>
	Stop,
	Loop,
	Next
}
