/*
 * Instantiates the not-enough-gold prefab, stores onClose and animates it in; with no prefab it
 * only logs.
 */
using UnityEngine;

public class NotEnoughGoldPopup : IngamePopup
{

	public static void ShowPopup(System.Action onClose = null) 
	{
		IngamePopup popupObject = PrefabLibrary.GetPopup(typeof(NotEnoughGoldPopup));
		if (popupObject != null) {
			NotEnoughGoldPopup newPopup = NGUITools.AddChild(GuiBase.GetPopupParent(), popupObject.gameObject).GetComponent<NotEnoughGoldPopup>();
			newPopup.onClose = onClose;
			newPopup.StartAnimation();
		} else {
			Debug.Log("NotEnoughGoldPopup not found!");
		}
	}
}
