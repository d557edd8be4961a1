/*
 * Instantiates the pick-a-friend prefab, stores the close callback and starts its entrance
 * animation.
 */
using System;
using UnityEngine;

public class PickAFriendPopup : IngamePopup
{


	public static  void ShowPopup(System.Action close = null) 
	{
		IngamePopup popupObject = PrefabLibrary.GetPopup(typeof(PickAFriendPopup));
		PickAFriendPopup popup = NGUITools.AddChild(GuiBase.GetPopupParent(), popupObject.gameObject).GetComponent<PickAFriendPopup>();

		popup.onClose = close;
		popup.StartAnimation ();
	}
}
