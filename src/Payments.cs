/*
 * Wraps The.paymentService, which is created as an AndroidPlayStore component on a given object.
 * CreatePaymentService must run before the other methods, which dereference it. Purchase shows an
 * error popup on failure. For the first two PurchaseKind values, it grants the matching enchant
 * before passing the result to onDone.
 */
using System;
using UnityEngine;

/// <summary>
/// The store through The.paymentService; a paid premium or no-ads purchase gives its enchant.
/// </summary>
public static class Payments
{
    public static void CreatePaymentService(GameObject go)
    {
        The.paymentService = go.AddComponent<AndroidPlayStore>();
    }

    public static void InitPaymentService()
    {
        The.paymentService.Init(string.Empty);
    }

    public static bool PaymentServiceExists()
    {
        return The.paymentService != null;
    }

    public static string GetItemPrice(PurchaseKind kind)
    {
        return The.paymentService.GetItemPrice(kind);
    }

    public static void Purchase(PurchaseKind kind, Action<bool> onDone = null)
    {
        The.paymentService.Purchase(kind, paid => {
            if (!paid) {
                PaymentErrorPopup.ShowPopup();
            } else if (kind <= PurchaseKind.no_ads) {
                Wealth.playerWealth.GiveEnchant(kind == PurchaseKind.no_ads ? WealthType.NO_ADS : WealthType.PREMIUM_ACCOUNT);
            }
            if (onDone != null) {
                onDone(paid);
            }
        });
    }
}
