/// <summary>
/// Acts as soon as it is activated: ActivateOne splash-activates every piece in its row across all
/// columns and then kills itself, while the activatedSpring flag lets that sweep run at most once.
/// Its kill effect plays the spring sound.
/// </summary>
public class Spring : CandyObject
{
	private bool activatedSpring;
	public override ItemKind GetKind()
	{
		return ItemKind.Spring;
	}
	public override ColorKind GetColor()
	{
		return ColorKind.Random;
	}
	public override void ActivateOne()
	{
		if (activatedSpring)
		{
			return;
		}
		activatedSpring = true;
		for (var x = 0; x < The.level.numberOfColumns; x++)
		{
			var cell = The.gameLogic.GetCell(x, Cell.row);
			if (cell.candy != null)
			{
				cell.candy.Activate(1, BurnKind.Splash, 0, 0);
			}
		}
		Kill(false);
	}
	public override bool CanBeActivatedInternal()
	{
		return true;
	}
	protected override void KillEffect()
	{
		SoundUtils.PlaySound(SoundFxManager.instance.Spring, 1f);
		base.KillEffect();
	}
}
