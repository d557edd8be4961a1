/*
 * Offers to exchange rubies for the gold the player still lacks. ShowPopup builds it from the
 * prefab, SetGold works out the ruby count, and SetRubies stores it with the matching gold and
 * fills the labels. The click handler set in ManualStart converts exactly that stored ruby count.
 */
using UnityEngine;
using System;

public class BuyGoldScreenNew : IngamePopup
{
	public GameObject exchangeButton;
	
	public UILabel rubyCount;
	public UILabel goldCount;
	public UIWidget window;
	public UILabel descr;
	public UILabel ButtonLabel;
	public UISprite ButtonBack;
	
	public System.Action onConvert;


	private int rubiesExchange;
	private int goldExchange;

	public static void ShowPopup(int gold = 1, string descrKey = null, System.Action onClose = null, System.Action onConvert = null) 
	{
		IngamePopup popupObject = PrefabLibrary.GetPopup(typeof(BuyGoldScreenNew));
		if (popupObject != null) {
			BuyGoldScreenNew newPopup = NGUITools.AddChild(GuiBase.GetPopupParent(), popupObject.gameObject).GetComponent<BuyGoldScreenNew>();
			// onConvert must be set before SetGold, because SetGold ends in SetLabels, which picks
			// the button text by whether onConvert is null.
			newPopup.onConvert = onConvert;
			newPopup.SetGold(gold);
			newPopup.SetDescrKey(descrKey);
			newPopup.StartAnimation();
			newPopup.onClose = onClose;
		} else {
			Debug.Log("BuyGoldScreenNew not found!");
		}
	}

	protected override void ManualStart()
	{
		InitButtons();
	}

	void SetLabels()
	{
		rubyCount.text = rubiesExchange + " [ruby]";
		goldCount.text = goldExchange + " [gold]";

		if (onConvert == null) 
		{
			UIUtils.Localize(ButtonLabel, "ExchangeRubies");
			LabelSizeListener.SetButtonSize(ButtonBack, ButtonLabel);
		} 
		else 
		{
			UIUtils.Localize(ButtonLabel, "ExchangeRubiesAndBuy");
			LabelSizeListener.SetButtonSize(ButtonBack, ButtonLabel);
		}
	}

	public void SetRubies(int rubies) 
	{
		rubiesExchange = rubies;
		goldExchange = rubiesExchange*RubySetup.RubiesToGoldRatio;
		SetLabels();
	}

	internal void SetDescrKey(string descrKey)
	{
		if (string.IsNullOrEmpty(descrKey)) 
		{
			NGUITools.SetActive (descr.gameObject, false);
			window.height = 280;
		} 
		else
		{
			NGUITools.SetActive (descr.gameObject, true);
			UIUtils.Localize (descr, descrKey);
			window.height = 500;
		}
	}

	public void SetGold(int goldPrice) 
	{
		// The shortfall is at least 1 even when the player already has enough. Rubies are rounded
		// up so the exchange covers it: with a ratio of 100, a price of 250 and 100 gold held, 150
		// gold is needed, ceil(1.5) gives 2 rubies, and the label shows 200 gold.
		int goldToBuy = Math.Max(1, goldPrice - ProgressLogic.GetCurrentGold());
		SetRubies ((int)Mathf.Ceil((float)goldToBuy / (float)RubySetup.RubiesToGoldRatio));
	}

	void InitButtons(System.Action action = null) 
	{
		UIEventListener.Get (exchangeButton).onClick = (GameObject go) => {
			// If the conversion fails, the shop opens and this popup stays open.
			if (Integration.ConvertRubies(rubiesExchange)) {
				if (onConvert == null) {
					// Without onConvert, this popup closes only when the gold notice is dismissed.
					SmallItemPopup.ShowPopup("gold-icon", String.Format(Localization.Get("GotGold"), rubiesExchange*RubySetup.RubiesToGoldRatio), () => {
						Close();
						if (action != null) 
						{
							action();
						}
					});	
				} else {
					onConvert ();
					Close ();
					if (action != null) 
					{
						action();
					}
				}


			} else { 
				BuyScreenNew.ShowPopup ();
			}
		};
	}
}
