/// <summary>
/// Cage holding no piece: it never burns, and a neighbour's death or any activation goes to
/// RemoveCage, which plays the steel cage sound and kills this piece instead of only removing a
/// cage.
/// </summary>
public class EmptyCage : CandyObject
{
	public void ManualStart(Cell cell)
	{
		base.ManualStart(cell);
	}
	public override void CheckBurnPrivate(bool forced)
	{
	}
	public override ItemKind GetKind()
	{
		return ItemKind.EmptyCage;
	}
	public override ColorKind GetColor()
	{
		return ColorKind.Random;
	}
	public override void OnNeighbourKilled()
	{
		RemoveCage();
	}
	public override bool RemoveCage()
	{
		SoundUtils.PlaySound(SoundFxManager.instance.DestroySteelCage, 1f);
		Kill(false);
		return true;
	}
	protected override System.Collections.IEnumerator ActivateCoroutine(
		bool scores,
		BurnKind burnKind,
		int pathLength,
		int index,
		int x2count)
	{
		RemoveCage();
		yield break;
	}
}
