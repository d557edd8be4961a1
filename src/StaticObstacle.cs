/// <summary>
/// Colored piece that never moves; its activation coroutine does nothing and killers cannot remove
/// it, so neither activation nor killers take it off the board.
/// </summary>
public class StaticObstacle : CandyObject
{
	private ColorKind color;
	public void ManualStart(Cell cell, ColorKind color)
	{
		this.color = color;
		ManualStart(cell);
	}
	public override bool CanMoveInternal()
	{
		return false;
	}
	public override ItemKind GetKind()
	{
		return ItemKind.StaticObstacle;
	}
	public override ColorKind GetColor()
	{
		return color;
	}
	protected override System.Collections.IEnumerator ActivateCoroutine(
		bool scores,
		BurnKind burnKind,
		int pathLength,
		int index,
		int x2count)
	{
		yield break;
	}
	public override bool CanBeKilledWithKiller()
	{
		return false;
	}
}
