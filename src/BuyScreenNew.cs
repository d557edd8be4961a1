/*
 * Opens the ruby shop and builds one button per exchange rate by cloning a template button, which
 * is hidden afterwards. Each button's purchase kind is named from its ruby amount. When a purchase
 * reports it was paid, the rubies are added to the local wealth.
 */
using System;
using UnityEngine;

/// <summary>
/// The ruby shop: packs of RubySetup's ruby amounts bought with money through the store.
/// </summary>
public class BuyScreenNew : IngamePopup
{
    public GameObject packButton;

    public static void ShowPopup()
    {
        var popup = Open<BuyScreenNew>(null);
        for (int i = 0; i < RubySetup.GoldExchangeRates.Count; i++)
        {
            popup.AddPack(i, RubySetup.GoldExchangeRates[i].Ruby);
        }
        NGUITools.SetActive(popup.packButton, false);
    }

    void AddPack(int i, int rubies)
    {
        // The kind name is built from the amount: a 50-ruby pack needs a PurchaseKind named
        // rubies_50, otherwise Enum.Parse throws.
        var kind = (PurchaseKind)Enum.Parse(typeof(PurchaseKind), "rubies_" + rubies);
        var button = NGUITools.AddChild(packButton.transform.parent.gameObject, packButton);
        button.name = kind.ToString();
        // Stacks the buttons 100 units apart going down: the third pack (i = 2) sits at y = -200.
        button.transform.localPosition = new Vector3(0, -100 * i, 0);
        button.transform.FindChild("Rubies").GetComponent<UILabel>().text = rubies + " [ruby]";
        button.transform.FindChild("Price").GetComponent<UILabel>().text = Payments.GetItemPrice(kind);
        UIEventListener.Get(button).onClick = go => Payments.Purchase(kind, paid =>
        {
            if (paid)
            {
                Wealth.playerWealth.AddLocally(WealthType.RUBIES, rubies, TransactionType.PurchaseRubies, DateTime.UtcNow);
            }
        });
    }
}
