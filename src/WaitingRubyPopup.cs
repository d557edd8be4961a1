/*
 * Waits for a ruby purchase. The balance is recorded when the popup opens, and UpdateResources
 * compares it with the current one: 50 at opening and 80 now gives 30, so a gain notice shows and
 * the popup closes. Only one instance is kept, and its button returns to the shop.
 */
using System;
using UnityEngine;

public class WaitingRubyPopup : IngamePopup
{
	public UIButton BackToShop;

	private static WaitingRubyPopup waitingRubyPopup;
	private int rubyCount;

	public void SetRubies(int get)
	{
		rubyCount = get;
	}

	protected override void ManualAwake()
	{
		Debug.LogError("WaitingRubyPopup is used without editing? Ask Norravia!");
		UIEventListener.Get(BackToShop.gameObject).onClick = (GameObject a) => {

			Close();
			BuyScreenNew.ShowPopup();
		};
	}

	public void UpdateResources()
	{
		int rubiesCountNow = Wealth.Get(WealthType.RUBIES);
		// A gain of zero or less leaves the popup open.
		int win = rubiesCountNow - rubyCount;
		if (win > 0) 
		{
			SmallItemPopup.ShowPopup("ruby-icon", String.Format(Localization.Get("GotRubies"), win), null);
			Close();
		}
	}

	public static void ShowPopup(System.Action onClose = null) 
	{
		if (waitingRubyPopup == null) 
		{
			Debug.Log("ShowWaitingRubyPopup - instantiating");
			IngamePopup popupObject = PrefabLibrary.GetPopup(typeof(WaitingRubyPopup));
			waitingRubyPopup = NGUITools.AddChild(GuiBase.GetPopupParent(), popupObject.gameObject).GetComponent<WaitingRubyPopup>();
			waitingRubyPopup.SetRubies(Wealth.Get (WealthType.RUBIES));
			waitingRubyPopup.onClose = onClose;
			waitingRubyPopup.StartAnimation();
		}
		else
		{
			// A second call while an instance exists ignores its onClose.
			Debug.Log("ShowWaitingRubyPopup - already exists");
		}
	}
}
