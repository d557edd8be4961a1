/// <summary>
/// Immovable piece with no color; killers cannot remove it, and Key.UnlockAllLocks kills every
/// visible one.
/// </summary>
public class Lock : CandyObject
{
	public override ItemKind GetKind()
	{
		return ItemKind.Lock;
	}
	public override ColorKind GetColor()
	{
		return ColorKind.Random;
	}
	public override bool CanMoveInternal()
	{
		return false;
	}
	public override bool CanBeKilledWithKiller()
	{
		return false;
	}
}
