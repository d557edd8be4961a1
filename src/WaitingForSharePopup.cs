/*
 * Keeps one shared waiting-for-share popup in a static field and reuses it on every call. Showing
 * it closes any open blocked-popup notice, replaces onClose and replays the animation.
 * CloseShareInfoPopup closes both popups if present.
 */
using System;
using UnityEngine;

public class WaitingForSharePopup : IngamePopup
{
	public static WaitingForSharePopup waitingForSharePopup;
	
	public static void ShowPopup(System.Action closeAction = null) 
	{
		if (waitingForSharePopup == null) 
		{
			IngamePopup popupObject = PrefabLibrary.GetPopup(typeof(WaitingForSharePopup));
			waitingForSharePopup = NGUITools.AddChild(GuiBase.GetPopupParent(), popupObject.gameObject).GetComponent<WaitingForSharePopup>();
		}

		
		Debug.Log ("OpenShareInfoPopup popup");
		if (PopupBlockedPopup.popupBlockedPopup != null) 
		{
			PopupBlockedPopup.popupBlockedPopup.Close();
		}
		

		// A later ShowPopup overwrites the earlier close callback.
		waitingForSharePopup.onClose = closeAction;
		
		waitingForSharePopup.StartAnimation();
		
	}
	
	public static void CloseShareInfoPopup()
	{
		if (waitingForSharePopup != null) 
		{
			
			
			waitingForSharePopup.Close();
			
		}

		if (PopupBlockedPopup.popupBlockedPopup != null) 
		{
			PopupBlockedPopup.popupBlockedPopup.Close();
		}
	}
}
