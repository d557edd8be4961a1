/*
 * Shows the payment error prefab with onClose. If the prefab is missing it logs and returns
 * without calling onClose.
 */
using UnityEngine;

public class PaymentErrorPopup : IngamePopup
{
	public static void ShowPopup(System.Action onClose = null) {

		IngamePopup popupObject = PrefabLibrary.GetPopup(typeof(PaymentErrorPopup));
		if (popupObject == null) 
		{
			Debug.LogWarning("Popup not found: PaymentErrorPopup");
			return;
		}

		PaymentErrorPopup screen = NGUITools.AddChild(GuiBase.GetPopupParent(), popupObject.gameObject).GetComponent<PaymentErrorPopup>();
		
		screen.onClose = onClose;		
		screen.StartAnimation ();
	}
}
