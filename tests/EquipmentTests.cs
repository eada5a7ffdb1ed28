/*
 * Checks equipping hero 0 through the equipment panel, with three bag items seeded before the map
 * opens. Each step taps a slot box, then a bag tile, then the equip button. The result is checked
 * in the hero's bag record, in the item's isUse flag, and in the tile children of both the popup
 * and the hero row, which must stay in step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EquipmentTests : GameTest
{
    /// <summary>
    /// A slot's tile count is its child count: 1 means an item is shown there, 0 means the slot is
    /// empty.
    /// </summary>
    static int Tiles(GameObject slot) => slot.transform.childCount;

    [Fact]
    public void EquipFromTheBagSeeDetailsAndTakeOff()
    {
        Load("Menu");
        int[] types = { 1, 12, 20 };
        // Items 100, 101 and 102 get types 1, 12 and 20, so one fits slot 0 and two fit slot 1.
        for (int i = 0; i < 3; i++) DataController.ItemBags.Add(ItemController.Create(100 + i, types[i], 1, 0));
        Map(5);
        Tap("SelectMap", "OnclickBtnLower", 4);
        Tap("Equipment", "OnclickHeroes", 1);
        Assert.Null(Find("EquipItem")); // hero 1 is locked
        Tap("Equipment", "OnclickHeroes", 0);
        HeroesBag bag = DataController.GetListBagByIDHero(0);
        InfoEquipItemController popup = Find<InfoEquipItemController>();
        HeroesItemController row = Find<SystemItemController>().HeroesItemCon[0];

        // Slot 0 lists types 0-10 only; slot 1 types 11 and up.
        Tap("EquipItem", "OnclickBoxItem", 0);
        Assert.Null(Find("BagTile#1"));
        Tap("BagTile#0", "OnclickItem");
        Assert.Equal(GameManager.nameWeapon[1], Text("name"));
        Tap("BagItem", "OnclickEquip");
        Tap("EquipItem", "OnclickBoxItem", 1);
        Assert.NotNull(Find("BagTile#1"));
        // Item 100 is already worn, so slot 1's bag lists only 101 and 102, as tiles #0 and #1.
        Assert.Null(Find("BagTile#2"));
        Tap("BagTile#0", "OnclickItem");
        Tap("BagItem", "OnclickEquip");
        Assert.Equal(new[] { 100, 101 }, new[] { bag.IDItem1, bag.IDItem2 });
        Assert.Equal(1, DataController.GetListItemBagByID(101).isUse);
        Assert.Equal(new[] { 1, 1, 0 }, popup.BG_Item.Take(3).Select(Tiles));
        Assert.Equal(new[] { 1, 1, 0 }, row.BG_Item.Take(3).Select(Tiles));
        // A slot that holds an item opens no bag: its tile takes the tap.
        Tap("EquipItem", "OnclickBoxItem", 0);
        Assert.Null(Find("BagItem"));

        // Details of the item in slot 1, then take it off: back in the bag.
        Tap("Item#1", "OnclickItem");
        Assert.True(Shown(popup.Info));
        Assert.Equal(GameManager.nameWeapon[12], popup.textMeshNameItemInfo.text);
        Assert.NotEqual("", popup.textMeshDesItemInfo.text);
        Tap("EquipItem", "OnclickTakeOff");
        // -1 marks an empty slot in the bag record, and the item's isUse flag drops back to 0.
        Assert.Equal(-1, bag.IDItem2);
        Assert.Equal(0, DataController.GetListItemBagByID(101).isUse);
        Assert.Equal(new[] { 1, 0 }, popup.BG_Item.Take(2).Select(Tiles));
        Assert.Equal(new[] { 1, 0 }, row.BG_Item.Take(2).Select(Tiles));
        Tap("EquipItem", "OnclickBoxItem", 1);
        Assert.NotNull(Find("BagTile#1"));
    }
}
