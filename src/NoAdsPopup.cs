/*
 * Chooses which no-ads offer to show. The static members hide PremiumPopup's. ShowPopup does
 * nothing unless the project allows the offer and the account is not ad-free. It prefers
 * PremiumPopup when that is available and otherwise uses this prefab; with neither, nothing opens.
 */
using System;
using UnityEngine;

public class NoAdsPopup : PremiumPopup
{
	public new static bool PopupExists()
	{
		if (PrefabLibrary.GetPopup(typeof(NoAdsPopup)) != null) 
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public new static void ShowPremiumAndAdsPopup(System.Action onClose = null) 
	{
		IngamePopup popupObject = PrefabLibrary.GetPopup(typeof(NoAdsPopup));
		NoAdsPopup screen = NGUITools.AddChild(GuiBase.GetPopupParent(), popupObject.gameObject).GetComponent<NoAdsPopup>();
		
		screen.onClose = onClose;
		screen.SetText();
		screen.StartAnimation ();
	}
	
	public new static void ShowPopup(System.Action onClose = null)
	{
		if (GlobalSetup.ShowPremiumAndAdsPopup () && !Wealth.IsNoAdsAccount()) 
		{
			if (PremiumPopup.PopupExists()) 
			{
				PremiumPopup.ShowPremiumAndAdsPopup(onClose);
			}
			else if (PopupExists())
			{
				ShowPremiumAndAdsPopup(onClose);
			}
		}
		else
		{
			Debug.Log ("Already no ads account or no ads in project!");
		}
		
	}
}
