/*
 * Steps through a list of tutorial pages. ShowPopup adds the pages to the scroll toggle list, and
 * the popup closes when that list reports it has finished.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TutorialPopup : IngamePopup
{
	public ScrollToggleList toggleList;
	public List<GameObject> tutorials;

	public static bool PopupExists()
	{
		if (PrefabLibrary.GetPopup(typeof(TutorialPopup), false) != null) 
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
		IngamePopup popupObject = PrefabLibrary.GetPopup(typeof(TutorialPopup));
		TutorialPopup screen = NGUITools.AddChild(GuiBase.GetPopupParent(), popupObject.gameObject).GetComponent<TutorialPopup>();
		
		screen.onClose = onClose;		
		screen.InitTutorials ();
		screen.StartAnimation ();
	}

	private void InitTutorials()
	{
		toggleList.Add (tutorials);
		// Assigning onFinished replaces any earlier handler on the shared toggle list.
		toggleList.onFinished = () => { 
			Close ();
		};
	}
}
