/// <summary>
/// Harvest piece that reports the Diamond kind and cannot be removed by killers.
/// </summary>
public class Diamond : HarvestCandy
{
	public override ItemKind GetKind()
	{
		return ItemKind.Diamond;
	}
	public override bool CanBeKilledWithKiller()
	{
		return false;
	}
}
