using UnityEngine;
using System;

public class LoginPopup : IngamePopup
{
	public LoginButtons loginButtons;

	public static void ShowPopup(System.Action loginAction = null, System.Action onCloseAction = null) 
	{
		#if !UNITY_ANDROID
		if (Auth.CanLogin()) 
		{
			#endif
			IngamePopup popupObject = PrefabLibrary.GetPopup(typeof(LoginPopup));
			if (popupObject != null) 
			{
				if (Auth.CanLogin () && !Auth.CanLoginWithFacebook () && Auth.CanLoginWithGoogle () && ((LoginPopup)popupObject).loginButtons.googleLoginButton == null) 
				{
					Debug.LogWarning ("Cant show login popup - cannot login");
					if (loginAction != null) 
					{
						loginAction();
					}
					return;
				}
				
				LoginPopup newPopup = NGUITools.AddChild (GuiBase.GetPopupParent (), popupObject.gameObject).GetComponent<LoginPopup> ();
				newPopup.SetOnLogin (loginAction);
				newPopup.onClose = onCloseAction;

				newPopup.StartAnimation ();
			} 
			else 
			{
				Debug.LogError ("No login popup found - closing!");
				if (onCloseAction != null) 
				{
					onCloseAction();
				}
			}
			#if !UNITY_ANDROID
		} 
		else 
		{
			Debug.LogWarning("Cant show login popup - cannot login");
			if (loginAction != null) 
			{
				loginAction();
			}
		}
		#endif
	}
	
	void SetOnLogin(System.Action loginAction)
	{
		loginButtons.callback = () => {
			if (!Auth.CanLogin())
			{
				Close ();
				if (loginAction != null) 
				{
					loginAction();
				}
			}
		};
	}
}
