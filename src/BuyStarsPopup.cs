/*
 * Offers a fixed ruby-to-stars exchange. ShowPopup returns the popup, and the caller then sets the
 * ruby amount. ManualStart wires the exchange button, which converts the stored ruby count and
 * then either shows a stars notice or runs onConvert and closes.
 */
using UnityEngine;
using System;

public class BuyStarsPopup : IngamePopup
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
	
	public static BuyStarsPopup ShowPopup(System.Action onClose = null, System.Action onConvert = null) 
	{
		IngamePopup popupObject = PrefabLibrary.GetPopup(typeof(BuyStarsPopup));
		if (popupObject != null) {
			// Only onClose and onConvert are set here: the caller sets the rubies on the returned
			// popup with SetRubies or SetGold.
			BuyStarsPopup newPopup = NGUITools.AddChild(GuiBase.GetPopupParent(), popupObject.gameObject).GetComponent<BuyStarsPopup>();
			newPopup.StartAnimation();
			newPopup.onClose = onClose;
			// onConvert is set here, after StartAnimation. SetRubies or SetGold must therefore run
			// after ShowPopup returns for SetLabels to choose the button text that matches it.
			newPopup.onConvert = onConvert;
			return newPopup;
		} else {
			Debug.Log("BuyScreenNew not found!");
			return null;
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
		int goldToBuy = Math.Max(1, goldPrice - ProgressLogic.GetCurrentGold());
		// Same rounding as for gold: with a ratio of 100, a price of 250 and 100 gold held,
		// SetRubies(2) is called.
		SetRubies ((int)Mathf.Ceil((float)goldToBuy / (float)RubySetup.RubiesToGoldRatio));
	}
	
	void InitButtons(System.Action action = null) 
	{
		UIEventListener.Get (exchangeButton).onClick = (GameObject go) => {
			// A failed conversion opens the shop and leaves this popup open.
			if (Integration.ConvertRubiesToStars(rubiesExchange)) {
				if (onConvert == null) {
					// The star count in the notice uses integer division: 7 rubies at a
					// StarToRubyRatio of 2 reports 3 stars.
					SmallItemPopup.ShowPopup("star-icon", String.Format(Localization.Get("GotStars"), rubiesExchange/RubySetup.StarToRubyRatio), () => {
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
