public enum TransactionType { ConvertRubies, ConvertRubiesWithBonus, PurchaseStars, Bonus, PurchaseBooster, PurchaseRubies }
