/*
 * Target panel for moving jelly: SetNewCount reads the remaining moving jellies from the game
 * logic, and SyncLabels writes currentCount into the localized text and count label, using
 * colorZero at zero or below.
 */
using UnityEngine;

public class DestroyAllMovingJellyPanel: TargetItem
{
	public UILabel leftJellies;

	void Awake ()
	{
		icon.spriteName = GameLogic.GetSpriteCell (CellKind.MovingJelly, ColorKind.Random);
	}

	public override void SetNewCount ()
	{
		newCount = The.gameLogic.totalNoOfMovingJellies;
	}

	public override void SyncLabels ()
	{
		if(leftJellies != null){
      leftJellies.text = string.Format(Localization.Get("GlassLeft"), currentCount);
			if(currentCount <= 0){
				leftJellies.color = colorZero;
			}else {
				leftJellies.color = colorMany;
			}
		}
		if(count != null) {
			count.text = currentCount.ToString ();
			if(currentCount <= 0){
				count.color = colorZero;
			}else {
				count.color = colorMany;
			}
		}
	}
}
