/*
 * Covers in-app purchases from the shop, the battle packs and the month card. While
 * UnityPurchasing.PayNext is unset a purchase fails with a message and grants nothing; setting it
 * lets the next purchase succeed. Paid results are checked in GameManager, in the labels and in
 * PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void ShopAndPacksGrantNothingUnpaidAndTheirProductWhenPaid()
    {
        Map();
        Tap("SelectMap", "OnclickAdd", 0);
        Tap("Shop", "OnclickBuy", 1);
        Assert.Equal("Purchase failed!", Text("message"));
        Assert.Equal(0, GameManager.totalCoin);
        UnityPurchasing.PayNext = true;
        Tap("Shop", "OnclickBuy", 1);
        // Paid product 1 is saved to PlayerPrefs as 9000 coins and shown on the coins label.
        Assert.Equal(9000, PlayerPrefs.GetInt("totalCoin"));
        Assert.Equal("9000", Text("coins"));
        Tap("Shop", "RestorePurchase");
        Tap("Shop", "OnclickClose");

        Tap("Stage1", "OnclickMyseft");
        SystemBattleController battle = Find<SystemBattleController>();
        Tap("Battle", "OnclickPackMirana");
        Tap("PackMirana", "OnclickBuyPack");
        Assert.Equal("Purchase failed!", Text("message"));
        // A failed pack purchase leaves key_Pack[0] and levelHero[3] at 0 and keeps the pack offer
        // visible.
        Assert.Equal((0, 0), (GameManager.key_Pack[0], GameManager.levelHero[3]));
        Assert.True(Shown(battle.Packs[0]));
        Tap("Battle", "OnclickPackMirana");
        UnityPurchasing.PayNext = true;
        Tap("PackMirana", "OnclickBuyPack");
        // Paying closes the pack dialog, marks the pack as owned, raises hero 3 to level 1, hides
        // the offer and moves the next pack to x = 0; key_Pack is also saved through PlayerPrefsX.
        Assert.Null(Find("PackMirana"));
        Assert.Equal((1, 1), (GameManager.key_Pack[0], GameManager.levelHero[3]));
        Assert.False(Shown(battle.Packs[0]));
        Assert.Equal(0f, battle.Packs[1].transform.localPosition.x);
        Assert.Equal(1, PlayerPrefsX.GetIntArray("key_Pack")[0]);
    }

    [Fact]
    public void MonthCardUnpaidGrantsNothingPaidIsClaimedOnceADayFor30Days()
    {
        Map();
        Tap("SelectMap", "OnclickMonthCard");
        Tap("MonthCard", "OnclickBtnBuy", 0);
        Assert.Equal("Purchase failed!", Text("message"));
        Assert.Equal(0, GameManager.MonthCardBonus[0]);
        MonthCardController card = Find<MonthCardController>();
        Assert.Equal("4.99$", card.textMeshBuy[0].text);

        UnityPurchasing.PayNext = true;
        Tap("MonthCard", "OnclickBtnBuy", 0);
        Assert.Equal("Receive", card.textMeshBuy[0].text);
        // Buying only unlocks the claim; this second tap pays 200 diamonds and disables the button
        // for the day.
        Tap("MonthCard", "OnclickBtnBuy", 0);
        Assert.Equal(200, GameManager.totalDiamond);
        Assert.Equal("Received", card.textMeshBuy[0].text);
        Assert.False(card.btnBuy[0].GetComponent<BoxCollider>().enabled);
        Assert.Equal("9.99$", card.textMeshBuy[1].text);

        // Tomorrow the claim opens again; 30 days after the purchase the card is for sale again.
        int today = DateTime.Now.DayOfYear;
        Tap("MonthCard", "OnclickClose");
        GameManager.countDayMonthCard[0] = today - 1;
        Tap("SelectMap", "OnclickMonthCard");
        Assert.Equal("Receive", Find<MonthCardController>().textMeshBuy[0].text);
        Tap("MonthCard", "OnclickClose");
        GameManager.MonthCardBonus[0] = today - 30;
        Tap("SelectMap", "OnclickMonthCard");
        Assert.Equal("4.99$", Find<MonthCardController>().textMeshBuy[0].text);
    }
}
