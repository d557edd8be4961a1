/// <summary>
/// Colored box that, when killed, first schedules a Harvest item of its own color in its column,
/// coming from its cell, and then runs the usual kill handling.
/// </summary>
public class PetBox : ColorCandy
{
	public override ItemKind GetKind()
	{
		return ItemKind.PetBox;
	}
	protected override void OnCandyKilled(bool direct)
	{
		The.gameLogic.ScheduleGenerator(Cell.column, new ItemCount
			{
				Color = GetColor(),
				ItemKind = ItemKind.Harvest,
				Count = 1,
				fromCell = Cell
			});
		base.OnCandyKilled(direct);
	}
	protected override void KillEffect()
	{
		SoundUtils.PlaySound(SoundFxManager.instance.ClearPetBox, 1f);
		base.KillEffect();
	}
}
