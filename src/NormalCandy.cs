/// <summary>
/// Plain colored piece: activation by a path of length one plays the single-stone sound, then uses
/// the inherited activation coroutine.
/// </summary>
public class NormalCandy : ColorCandy
{
	public override ItemKind GetKind()
	{
		return ItemKind.Normal;
	}
	protected override System.Collections.IEnumerator ActivateCoroutine(
		bool scores,
		BurnKind burnKind,
		int pathLength,
		int index,
		int x2count)
	{
		if (pathLength == 1)
		{
			SoundUtils.PlaySound(SoundFxManager.instance.SingleStone, 1f);
		}
		return base.ActivateCoroutine(scores, burnKind, pathLength, index, x2count);
	}
}
