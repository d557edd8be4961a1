using System;
using UnityEngine;

public class PremiumPopup : IngamePopup
{
	public UIButton PremiumButton;
	public UIButton NoAdsButton;
	public UIButton FreeButton;
	
	public static bool PopupExists()
	{
		if (!GlobalSetup.IsVipEnabled ()) 
		{
			return false;
		}
		if (PrefabLibrary.GetPopup(typeof(PremiumPopup), false) != null) 
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public static void ShowPremiumAndAdsPopup(System.Action onClose = null) 
	{

		IngamePopup popupObject = PrefabLibrary.GetPopup(typeof(PremiumPopup));
		PremiumPopup screen = NGUITools.AddChild(GuiBase.GetPopupParent(), popupObject.gameObject).GetComponent<PremiumPopup>();
		
		screen.onClose = onClose;
		screen.SetText();
		screen.StartAnimation ();
	}



	public UILabel PremiumPrice;
	public UILabel NoAdsPrice;
	
	internal void SetText()
	{
		if (PremiumPrice != null) {
			PremiumPrice.text = Payments.GetItemPrice(PurchaseKind.premium_account);
		}
		NoAdsPrice.text = Payments.GetItemPrice(PurchaseKind.no_ads);

		if (PremiumButton != null) {
			UIEventListener.Get (PremiumButton.gameObject).onClick = (GameObject a) => {
				Payments.Purchase(PurchaseKind.premium_account);
				Close();
			};
		}

		UIEventListener.Get (NoAdsButton.gameObject).onClick = (GameObject a) => {
			Payments.Purchase(PurchaseKind.no_ads);
			Close();
		};

		UIEventListener.Get (FreeButton.gameObject).onClick = (GameObject a) => {
			Close();
			ShowAd();
		};
		
		if (ZenmerexHelper.ShowAdsNow()) 
		{
			ZenmerexHelper.PreloadFullScreenAd();
		}
	}
	
	private void ShowAd()
	{
		if (ZenmerexHelper.ShowAdsNow ()) {
			#if !UNITY_WEBPLAYER
			Debug.Log("FullScreenAd");
			ZenmerexHelper.ShowFullscreenAd(5f);
			#endif
		}
	}
}
