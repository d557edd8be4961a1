/// <summary>
/// Store items; Payments treats the first two as enchant-granting purchases.
/// </summary>
public enum PurchaseKind { premium_account, no_ads, rubies_25, rubies_50, rubies_100, rubies_200, rubies_500, rubies_1000 }
