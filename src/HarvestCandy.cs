/// <summary>
/// Colored collectable that never burns or activates; when its burn check runs on a collector cell
/// without a cage it is harvested, which scores and kills it, and its estimated worth is 1000.
/// </summary>
public class HarvestCandy : CandyObject
{
	internal ColorKind Color;
	public void ManualStart(Cell cell, ColorKind color)
	{
		Color = color;
		ManualStart(cell);
	}
	public override void CheckBurnPrivate(bool forced)
	{
	}
	public override ItemKind GetKind()
	{
		return ItemKind.Harvest;
	}
	public override ColorKind GetColor()
	{
		return Color;
	}
	protected override void CheckHarvest()
	{
		if (Cell.collector && !cage)
		{
			Harvest();
		}
	}
	public override int GetObjectEstimatedScore()
	{
		return 1000;
	}
	public override bool CanBeActivated()
	{
		return false;
	}
	public override bool CanBeKilledWithKiller()
	{
		return false;
	}
}
