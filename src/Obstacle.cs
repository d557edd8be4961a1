/// <summary>
/// Colored obstacle that any activation destroys: its activation coroutine calls Kill, and its kill
/// effect plays the obstacle sound before the shared shrink and particles. Killers may remove it.
/// </summary>
public class Obstacle : CandyObject
{
	private ColorKind color;
	public void ManualStart(Cell cell, ColorKind color)
	{
		this.color = color;
		ManualStart(cell);
	}
	public override ItemKind GetKind()
	{
		return ItemKind.Obstacle;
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
		Kill(false);
		yield break;
	}
	protected override void KillEffect()
	{
		SoundUtils.PlaySound(SoundFxManager.instance.DestroyObstacle, 1f);
		base.KillEffect();
	}
	public override bool CanBeKilledWithKiller()
	{
		return true;
	}
}
