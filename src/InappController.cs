using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases. A product's id ends in what it grants: coins, diamonds, a pack or a month card.
/// </summary>
public static class InappController
{
    public static void Buy(string productId)
    {
        UnityPurchasing.InitiatePurchase(productId, ProcessPurchase, OnPurchaseFailed);
    }

    public static void RestorePurchases()
    {
        UnityPurchasing.RestoreTransactions(result => Debug.Log("RestorePurchases: " + result));
    }

    static void OnPurchaseFailed(string productId)
    {
        DialogManager.ShowMessageDialog("Purchase failed!");
    }

    static void ProcessPurchase(string productId)
    {
        switch (productId.Substring(productId.LastIndexOf('.') + 1))
        {
            case "1500coin": GameManager.totalCoin += 1500; break;
            case "9000coin": GameManager.totalCoin += 9000; break;
            case "20000coin": GameManager.totalCoin += 20000; break;
            case "250diamond": GameManager.totalDiamond += 250; break;
            case "1500diamond": GameManager.totalDiamond += 1500; break;
            case "3500diamond": GameManager.totalDiamond += 3500; break;
            // Pack 0 (packMirana) gives hero 3 and pack 1 (packMiss) hero 6.
            case "aasimarpackage": BuyPack(0, 3); break;
            case "destinypackage": BuyPack(1, 6); break;
            // A card starts today and today's claim is open (MonthCardController).
            case "normalcard": GameManager.MonthCardBonus[0] = System.DateTime.Now.DayOfYear; GameManager.countDayMonthCard[0] = 0; break;
            case "fantastic": GameManager.MonthCardBonus[1] = System.DateTime.Now.DayOfYear; GameManager.countDayMonthCard[1] = 0; break;
        }
        SaveGameController.SaveAllGame();
    }

    static void BuyPack(int idPack, int idHr)
    {
        GameManager.key_Pack[idPack] = 1;
        if (GameManager.levelHero[idHr] == 0)
        {
            GameManager.levelHero[idHr] = 1;
        }
    }
}
