/*
 * Lists star packs bought with rubies. Each button is hidden first, then fades and slides into
 * place one after another, and it gets its click handler only once the last fade has finished.
 * Only even list indices are filled and made clickable, each reading the StarsExchangeRates entry
 * at the same index (Key is stars, Value is the ruby price).
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BuyStarsScreenPopup : IngamePopup
{
	public List<GameObject> buyGold;
	public GameObject animButton;

	private float delay = 0.1f;
	private float animTime = 0.3f;
	private UITweener.Method moveMethod = UITweener.Method.EaseOut;
	public System.Action onConvert;

	public static void ShowPopup(System.Action onClose = null, System.Action onConvert = null) 
	{

		IngamePopup popupObject = PrefabLibrary.GetPopup(typeof(BuyStarsScreenPopup));
		if (popupObject != null) {
			BuyStarsScreenPopup newPopup = NGUITools.AddChild(GuiBase.GetPopupParent(), popupObject.gameObject).GetComponent<BuyStarsScreenPopup>();
			// Prepare sets each panel's alpha to zero before StartAnimation, so no button flashes
			// in before its tween.
			newPopup.Prepare();
			newPopup.StartAnimation();
			newPopup.onClose = onClose;
			newPopup.onConvert = onConvert;
		} else {
			Debug.Log("BuyStarsScreenPopup not found!");
		}
	}

	void Prepare()
	{
		foreach (GameObject button in buyGold) 
		{
			button.GetComponent<UIPanel>().alpha = 0;
		}
	}
	
	protected override void ManualStart()
	{
		// Stepping by 2 means odd-indexed buttons get no labels here and no handlers in
		// AddActions.
		for (int i = 0; i < buyGold.Count; i = i + 2) 
		{
			GameObject button = buyGold [i];
			KeyValuePair<int, int> keyValuePair = RubySetup.StarsExchangeRates [i];

			NGUITools.SetActive (button, false);

			// The bonus is the pack's stars minus what its ruby price buys at the base ratio. With
			// Key 10, Value 16 and a ratio of 2, the bonus is 2 and 8 stars show with "+2". With
			// Value 20 the bonus is 0, so 9 stars show with "+1".
			int bonus = keyValuePair.Key - keyValuePair.Value/RubySetup.StarToRubyRatio;
			int stars = keyValuePair.Key - (bonus > 0 ? bonus : 0);
			if (bonus <= 0) 
			{
				stars = stars + bonus - 1;
				bonus = 1;
			}

			Transform extraButton = button.transform.FindChild("BonusButton");

			if (extraButton != null)
			{
				if (bonus > 0) 
				{
					extraButton.FindChild("BonusLabel").GetComponent<UILabel>().text = "+"+bonus+ " [star]";
				}
				else
				{
					NGUITools.SetActive(extraButton.gameObject, false);
				}
			}
			else
			{
				// Without a bonus child, the bonus is folded back in, so the 8 + 2 case shows 10.
				stars = stars+bonus;
			}
			button.transform.FindChild("Money").GetComponent<UILabel>().text = stars + " [star]";
			button.transform.FindChild("PriceButton").FindChild("ButtonLabel").GetComponent<UILabel>().text = keyValuePair.Value + " [ruby]";
		}

		// Handlers are wired everywhere except in the editor outside play mode.
		if (Application.isPlaying || !Application.isEditor) 
		{
			// Tapping animButton replays the entrance. AddActions assigns onClick rather than
			// adding to it, so a replay does not stack handlers.
			UIEventListener.Get(animButton).onClick = (GameObject a) => { 
				InitButtons ();
			};
		}
	}

	protected override void AfterStartAnimation()
	{
		InitButtons ();
	}

	protected override void BeforeClose()
	{
		foreach (GameObject button in buyGold) 
		{
			// Each button's panel is added to the inherited panels list before the base close
			// runs.
			panels.Add(button.GetComponent<UIPanel>());
		}
	}

	void InitButtons()
	{
		if (Application.isPlaying || !Application.isEditor) 
		{
			TweenAlpha lastTweener = null; 
			int j = 0;	
			foreach (GameObject button in buyGold) 
			{
				button.GetComponent<UIPanel>().alpha = 0;
				NGUITools.SetActive(button, true);
				
				TweenPosition position = TweenPosition.Begin(button, animTime, button.transform.localPosition);
				position.from = new Vector3(0, 0, -10);
				position.method = moveMethod;
				// Delays step by 0.1 s per button, so the fourth button starts at 0.3 s.
				position.delay = delay*j;
				
				TweenAlpha alpha = TweenAlpha.Begin(button, animTime, 1);
				alpha.from = 0;
				alpha.delay = delay*j;
				lastTweener = alpha;
				j++;
			}
			
			if (lastTweener != null) 
			{
				EventDelegate.Set (lastTweener.onFinished, () => { 
					AddActions();
				}, true);
			}
		}
	}

	private void AddActions()
	{
		for (int i = 0; i < buyGold.Count; i = i + 2) 
		{
			
			GameObject button = buyGold [i];
			
			// Copying the key into a loop local gives each closure its own pack value.
			int starsKey = RubySetup.StarsExchangeRates [i].Key;
			
			UIEventListener.Get (button).onClick = (GameObject go) => {
				BuyStarsForRubies (starsKey);
			};
		}
	}


	private void BuyStarsForRubies(int starsKey) 
	{
		// On failure the shop opens and this popup stays open.
		if (Integration.ConvertRubiestoStarsWithBonus(starsKey)) {
			if (onConvert == null) {
				SmallItemPopup.ShowPopup("star-icon", String.Format(Localization.Get("GotStars"), starsKey), () => {
					Close();
				});	
			} else {
				onConvert ();
				Close ();
			}
		}
		else
		{ 
			BuyScreenNew.ShowPopup ();
		}
	}

}
