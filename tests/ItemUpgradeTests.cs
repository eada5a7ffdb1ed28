/*
 * Checks the item upgrade screen reached from the equipment panel. Hero 0 wears the seeded items,
 * and ten spares with ids 200 to 209 fill the bag. The helpers open the screen, pick five spares
 * and confirm. The tests then pay with coins or diamonds and check the level, the currency, the
 * spare count and the picked id list, which GameManager.idItemUpgrade carries from the pick screen
 * to the upgrade.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemUpgradeTests : GameTest
{
    // Hero 0 wears the given items (slot 0, 1, ...), the bag holds spares of type spareType.
    static void Open(int spareType, params ItemController[] worn)
    {
        Load("Menu");
        HeroesBag bag = DataController.GetListBagByIDHero(0);
        for (int i = 0; i < worn.Length; i++) DataController.ItemBags.Add(worn[i]);
        // Slot 0 always gets the first worn item and slot 1 the second, so each item's type must
        // suit its slot.
        bag.IDItem1 = worn[0].ItemID;
        if (worn.Length > 1) bag.IDItem2 = worn[1].ItemID;
        for (int i = 0; i < 10; i++) DataController.ItemBags.Add(ItemController.Create(200 + i, spareType, 1, 0));
        Map(5);
        Tap("SelectMap", "OnclickBtnLower", 4);
        Tap("Equipment", "OnclickHeroes", 0);
    }

    static void Upgrade(int slot)
    {
        Tap("Item#" + slot, "OnclickItem");
        Tap("EquipItem", "OnclickUpgrade");
    }

    static void PickFive()
    {
        Tap("UpgradeItem", "OnclickBoxItemDedication");
        // Picks the first five tiles in order, which are spares 200 to 204.
        for (int k = 0; k < 5; k++) Tap("PickTile#" + k, "OnclickItem");
        Tap("BagItemUpgrade", "OnclickOk");
    }

    /// <summary>
    /// Counts only the spares, since the worn items use ids below 200.
    /// </summary>
    static int Spares => DataController.ItemBags.Count(i => i.ItemID >= 200);

    [Fact]
    public void FivePickedItemsUpgradeTheWornItemForCoins()
    {
        ItemController item = ItemController.Create(100, 1, 1, 1);
        Open(3, item);
        Upgrade(0);
        Tap("UpgradeItem", "OnclickBoxItemDedication");
        for (int k = 0; k < 6; k++) Tap("PickTile#" + k, "OnclickItem");
        // Five at most; one of them can still be unpicked.
        Assert.Equal(new[] { 200, 201, 202, 203, 204 }, GameManager.idItemUpgrade);
        Assert.False(Shown(Find("PickTile#5").GetComponent<InfoItemController>().imgTicked));
        Tap("PickTile#4", "OnclickItem");
        Assert.False(Shown(Find("PickTile#4").GetComponent<InfoItemController>().imgTicked));
        Tap("PickTile#5", "OnclickItem");
        Assert.Equal(new[] { 200, 201, 202, 203, 205 }, GameManager.idItemUpgrade);
        Tap("BagItemUpgrade", "OnclickOk");
        // After confirming, each dedication slot holds one tile.
        Assert.All(Find<SystemUpgradeItemController>().BG_ItemDedication, s => Assert.Equal(1, s.transform.childCount));

        GameManager.totalCoin = 50000;
        Tap("UpgradeItem", "OnclickUpgradeByCoin");
        Assert.Equal(2, item.LevelItem);
        // 50000 coins is the exact price here. The five picked spares are used up, leaving 5 of
        // 10, and the pick list is cleared.
        Assert.Equal(0, GameManager.totalCoin);
        Assert.Equal(5, Spares);
        Assert.Empty(GameManager.idItemUpgrade);
        Tap("UpgradeItem", "OnclickClose");
        // The item details show two stars, matching its new level 2.
        Assert.Equal(2, Find<InfoEquipItemController>().starsInfo.Count(s => Shown(s.gameObject)));
    }

    [Fact]
    public void UpgradeNeedsFiveItemsTheMoneyAndBelowLevel20AndAFailedCoinRollTakesTheItems()
    {
        // Five type-30 spares give 5 points; a type-12 item at level 19 needs 60.
        ItemController top = ItemController.Create(100, 1, 20, 1), item = ItemController.Create(101, 12, 19, 1);
        Open(30, top, item);
        Upgrade(0);
        Tap("UpgradeItem", "OnclickUpgradeByCoin");
        Assert.Equal("Item less than 5", Text("Notice"));
        PickFive();
        GameManager.totalCoin = 50000;
        Tap("UpgradeItem", "OnclickUpgradeByCoin");
        // The level-20 item is refused as Max before any coins are taken.
        Assert.Equal("Max!", Text("Notice"));
        Assert.Equal(50000, GameManager.totalCoin);
        Tap("UpgradeItem", "OnclickClose");

        Upgrade(1);
        PickFive();
        // This is one coin short of the 50000 price, and with no diamonds the diamond path is
        // refused too.
        GameManager.totalCoin = 49999;
        Tap("UpgradeItem", "OnclickUpgradeByCoin");
        Assert.Equal("Not enough coins!", Text("Notice"));
        Tap("UpgradeItem", "OnclickUpgradeByDiamond");
        Assert.Equal("Not enough diamonds!", Text("Notice"));
        // A failed diamond roll keeps the items; a failed coin roll uses them up.
        GameManager.totalDiamond = 100;
        Tap("UpgradeItem", "OnclickUpgradeByDiamond");
        Assert.Equal("Upgrade Item failed!", Text("Notice"));
        Assert.Equal((0, 10, 19), (GameManager.totalDiamond, Spares, item.LevelItem));
        GameManager.totalCoin = 50000;
        Tap("UpgradeItem", "OnclickUpgradeByCoin");
        Assert.Equal("Upgrade Item failed!", Text("Notice"));
        // The failed coin roll took the 50000 coins and five spares but left the level at 19, and
        // the dedication slots are emptied.
        Assert.Equal((0, 5, 19), (GameManager.totalCoin, Spares, item.LevelItem));
        Assert.All(Find<SystemUpgradeItemController>().BG_ItemDedication, s => Assert.Equal(0, s.transform.childCount));
    }
}
