/*
 * Target panel for chocolate: SetNewCount reads the remaining chocolate from the game logic, and
 * SyncLabels writes currentCount into the localized text and the count label, using colorZero at
 * zero or below.
 */
using UnityEngine;

public class DestroyAllChocolatePanel: TargetItem
{
	public UILabel leftChockolate;

	void Awake ()
	{
		icon.spriteName = GameLogic.GetSpriteCell (CellKind.Chocolate, ColorKind.Random);
	}

	public override void SetNewCount ()
	{
        newCount = The.gameLogic.TotalNoOfChocolate;
	}

	public override void SyncLabels ()
	{
		if(leftChockolate != null){
      leftChockolate.text = string.Format(Localization.Get("ChockolateLeft"), currentCount);
			if(currentCount <= 0){
				leftChockolate.color = colorZero;
			}else {
				leftChockolate.color = colorMany;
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
