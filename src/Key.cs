/// <summary>
/// Key piece that may sit inside a box. Activation takes one of two paths: with the box present,
/// the activation coroutine plays a sound and destroys the box; with no box, ActivateOne kills
/// every visible Lock and then the key. Its harvest check activates it when no cell lies below it
/// or it rests on a Lock. UnlockAllLocks returns how many locks it killed, and killers can remove a
/// key only while it is boxed.
/// </summary>
public class Key : CandyObject
{
	public UnityEngine.GameObject box;
	public override ItemKind GetKind()
	{
		return ItemKind.Key;
	}
	public override ColorKind GetColor()
	{
		return ColorKind.Random;
	}
	protected override System.Collections.IEnumerator ActivateCoroutine(
		bool scores,
		BurnKind burnKind,
		int pathLength,
		int index,
		int x2count)
	{
		SoundUtils.PlaySound(SoundFxManager.instance.FreeKey, 1f);
		UnityEngine.Object.Destroy(box);
		yield break;
	}
	public override bool CanBeActivatedInternal()
	{
		return box == null;
	}
	public override void ActivateOne()
	{
		if (box == null)
		{
			SoundUtils.PlaySound(SoundFxManager.instance.UseKey, 1f);
			UnlockAllLocks();
		}
		Kill(false);
	}
	public static int UnlockAllLocks()
	{
		var count = 0;
		foreach (var candy in The.gameLogic.GetVisibleCandies())
		{
			if (candy is Lock)
			{
				candy.Kill(false);
				count++;
			}
		}
		return count;
	}
	public static void UnlockAllKeys()
	{
		foreach (var candy in The.gameLogic.GetVisibleCandies())
		{
			if (candy is Key)
			{
				candy.Kill(false);
			}
		}
	}
	protected override void CheckHarvest()
	{
		if (Cell.Down == null || Cell.Down.candy is Lock)
		{
			Activate(1, BurnKind.Splash, 0, 0);
		}
	}
	public override bool CanBeKilledWithKiller()
	{
		return box != null;
	}
}
