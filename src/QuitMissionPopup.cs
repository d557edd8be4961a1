/*
 * Confirms quitting a mission. ShowPopup stores the level before SetText, because SetText reads
 * currentLevel to choose the race monster image. The target text comes from The.level instead.
 */
using UnityEngine;

public class QuitMissionPopup : IngamePopup
{
	public UILabel text;
	public UI2DSprite unitTexture;

	private LevelConfig currentLevel;

	public static void ShowPopup(LevelConfig level, System.Action onClose = null) 
	{
		
		IngamePopup popupObject = PrefabLibrary.GetPopup(typeof(QuitMissionPopup));
		QuitMissionPopup popup = NGUITools.AddChild(GuiBase.GetPopupParent(), popupObject.gameObject).GetComponent<QuitMissionPopup>();
		
		popup.onClose = onClose;
		popup.SetLevelConfig(level);
		popup.SetText();
		popup.StartAnimation ();
	}

	private void SetLevelConfig(LevelConfig level)
	{
		currentLevel = level;
	}
	
	public void EndGame()
	{
		Close();
		// The popup closes first, then the game is lost with ManualLost.
		The.gameLogic.Lose (LostCondition.ManualLost, null);
	}
	
	public void SetText()
	{
		text.text = The.level.GetShortTargetText();

		if (unitTexture != null && currentLevel != null) 
		{
			MonsterKind monsterKind = Races.RaceMonster (currentLevel.GetRace ());
			SetUnitTexture(unitTexture, monsterKind);
		}
	}

	public void SetUnitTexture(UI2DSprite unitTexture, MonsterKind unitMonsterKind)
	{
		// unitMonsterKind is passed by ref, so SetTexture may change this local copy.
		VersusImages.SetTexture (unitTexture, ref unitMonsterKind, VersusImageKind.Small);
		
		TweenPosition tweenPosition = unitTexture.GetComponent<TweenPosition>();
		if (tweenPosition != null) 
		{
			// Resetting tweenFactor to 0 makes the image slide in from the start on every call.
			tweenPosition.tweenFactor = 0;
			tweenPosition.PlayForward();
			tweenPosition.enabled = true;
		}
	}
}
