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
	
	public static void ShowPopup(System.Action onClose = null, System.Action onConvert = null) 
	{
		IngamePopup popupObject = PrefabLibrary.GetPopup(typeof(BuyStarsPopup));
		if (popupObject != null) {
			// Only onClose and onConvert are set here, so rubiesExchange stays zero unless
			// SetRubies or SetGold is called afterwards.
			BuyStarsPopup newPopup = NGUITools.AddChild(GuiBase.GetPopupParent(), popupObject.gameObject).GetComponent<BuyStarsPopup>();
			newPopup.StartAnimation();
			newPopup.onClose = onClose;
			newPopup.onConvert = onConvert;
		} else {
			Debug.Log("BuyScreenNew not found!");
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
			UIUtils.Localize (descr, "YouNeedMoreGoldDescr2");
			window.height = 500;
		}
	}
	
	public void SetGold(int goldPrice) 
	{
		// Buys only the shortfall, never less than one gold, rounded up to whole rubies.
		int goldToBuy = Math.Max(1, goldPrice - ProgressLogic.GetCurrentGold());
		SetRubies ((int)Mathf.Ceil((float)goldToBuy / (float)RubySetup.RubiesToGoldRatio));
	}
	
	void InitButtons(System.Action action = null) 
	{
		UIEventListener.Get (exchangeButton).onClick = (GameObject go) => {
			// The success popup still shows the gold icon and the gold text, even though the
			// conversion is to stars.
			if (Integration.ConvertRubiesToStars(rubiesExchange)) {
				if (onConvert == null) {
					// With no onConvert the popup closes only after the reward popup is dismissed.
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
