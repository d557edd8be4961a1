/*
 * Asks the player to rate the game. The parameterless ShowPopup fills in localized texts with
 * default actions; the full overload instantiates the prefab and passes everything to Init.
 * ManualStart wires the yes and no buttons. The remaining close path is the one that runs onClose.
 */
using System;
using UnityEngine;

public class RateGamePopup : IngamePopup
{
	public UILabel Header;
	
	public UIButton YesButton;
	public UILabel YesLabel;
	internal System.Action YesAction;
	
	public UIButton NoButton;
	public UILabel NoLabel;
	internal System.Action NoAction;
	
	public UILabel CloseLabel;
	internal System.Action CloseAction;

	public static bool PopupExists()
	{
		if (PrefabLibrary.GetPopup(typeof(RateGamePopup), false) != null) 
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public static void ShowPopup(System.Action onClose = null) 
	{
		ShowPopup(
			Localization.Get("RateGameSuggestion"), 
			Localization.Get("RateYes"),
			Localization.Get("RateNo"),
			Localization.Get("RateLater"),
			() => {
				Debug.Log("Rated!"+The.config.bundleID);
				try
				{
					// If opening the store app throws, the web store page for the same bundle ID
					// is opened instead.
					Application.OpenURL("market://details?id="+The.config.bundleID);
				}
				catch
				{
					Utils.OpenURL("https://play.google.com/store/apps/details?id="+The.config.bundleID);
				}
				// Both yes and no set "rated" to 1, but closing with "later" does not.
				PlayerPrefs.SetInt("rated", 1);
			},
			() => {
				Debug.Log("Don't want to rate!");
				PlayerPrefs.SetInt("rated", 1);
			}, 
			onClose);
	}

	public static void ShowPopup(string headerText,	string yesText, string noText, string rejectText, System.Action confirmAction,	System.Action noAction, System.Action onClose = null) 
	{
		Debug.Log ("Calling rate popup with text:" + headerText);
		IngamePopup popupObject = PrefabLibrary.GetPopup(typeof(RateGamePopup));
		if (popupObject != null) {
			RateGamePopup screen = NGUITools.AddChild(GuiBase.GetPopupParent(), popupObject.gameObject).GetComponent<RateGamePopup>();
			screen.Init(headerText, yesText, noText, rejectText, confirmAction, noAction, onClose);
			
			screen.StartAnimation ();
		}
		else
		{
			Debug.LogError("Rate popup not found!");
		}
	}
	
	public void Init(string headerText, string yesText, string noText, string closeText, System.Action yesAction, System.Action noAction, System.Action closeAction)
	{
		Header.text = headerText;
		YesLabel.text = yesText;
		
		YesAction = yesAction;
		NoAction = noAction;
		
		NoLabel.text = noText;
		
		CloseAction = closeAction;
		CloseLabel.text = closeText;
		// The close callback becomes onClose, so it runs when the popup is dismissed without an
		// answer.
		onClose = closeAction;
	}
	
	protected override void ManualStart()
	{
		UIEventListener.Get(NoButton.gameObject).onClick = (GameObject a) => {
			if (NoAction != null) 
			{
				NoAction();
			}
			
			// onClose is cleared before Close, so answering no does not also trigger the "later"
			// callback.
			onClose = null;
			Close();
		};
		
		UIEventListener.Get(YesButton.gameObject).onClick = (GameObject a) => {
			if (YesAction != null) 
			{
				YesAction();
			}
		
			// The same clearing applies to yes.
			onClose = null;
			Close();
		};
		
	}
}
