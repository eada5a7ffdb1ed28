/*
 * These tests cover the map's chests: diamond chests draw one reward for 180 diamonds or ten for
 * 1500, and the equipment chest gives six items for 3000. Each test sets GameManager's diamonds,
 * opens a chest by tapping, and then compares the shown rewards, read through Given, with the
 * totals they changed.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ChestTests : GameTest
{
    // What the showing rewards of a type (0 coins, 1 diamonds) gave.
    static int Given(int type) => Object.FindObjectsOfType<ItemBonus>().Where(b => b.type == type).Sum(b => int.Parse(b.textMesh.text));

    [Fact]
    public void ChestDrawsOneOrTenRewardsAndDrawsAgain()
    {
        Map(3);
        GameManager.totalDiamond = 2000;
        Tap("SelectMap", "OnclickBtnLower", 5);
        Tap("Chests", "OnclickOpen", 0);
        // One draw costs 180, so 2000 - 180 = 1820.
        Assert.Equal(1820, GameManager.totalDiamond);
        UnityHost.Run(1f);
        BonusChestController c = Find<BonusChestController>();
        Assert.Equal(GameManager.nameHr[7], Find<ItemBonus>().textMesh.text);
        Assert.Equal(1, GameManager.levelHero[7]);
        Assert.Equal("180", c.textMeshPrice.text);
        Assert.Equal("One Time", c.textMeshBtn.text);

        Tap("BonusChest", "OnclickBtn");
        UnityHost.Run(1f);
        Assert.Single(Object.FindObjectsOfType<ItemBonus>());
        // Drawing again costs another 180, so 1820 - 180 = 1640, plus any diamonds the shown
        // reward gave. Coins start at 0, so the coin total equals the coin rewards.
        Assert.Equal(1640 + Given(1), GameManager.totalDiamond);
        Assert.Equal(Given(0), GameManager.totalCoin);

        int coins = GameManager.totalCoin, diamonds = GameManager.totalDiamond;
        Tap("BonusChest", "OnclickOK");
        Tap("Chests", "OnclickOpen", 1);
        UnityHost.Run(3f);
        c = Find<BonusChestController>();
        Assert.Equal(10, Object.FindObjectsOfType<ItemBonus>().Length);
        Assert.Equal(diamonds - 1500 + Given(1), GameManager.totalDiamond);
        Assert.Equal(coins + Given(0), GameManager.totalCoin);
        Assert.Equal("1500", c.textMeshPrice.text);
        Assert.Equal("Ten Times", c.textMeshBtn.text);
    }

    [Fact]
    public void ChestNeedsDiamondsAndGivesSoulStonesForAnOwnedHero()
    {
        Map(3);
        GameManager.levelHero[7] = 1;
        GameManager.totalDiamond = 200;
        Tap("SelectMap", "OnclickBtnLower", 5);
        Tap("Chests", "OnclickOpen", 1);
        Assert.Equal("Not enough diamonds!", Text("Notice"));
        Assert.False(Shown("BonusChest"));
        Assert.Equal(200, GameManager.totalDiamond);

        Tap("Chests", "OnclickOpen", 0);
        UnityHost.Run(1f);
        Assert.Equal("Soul Gem x7", Find<ItemBonus>().textMesh.text);
        // Because hero 7 is already owned, the draw gives 7 soul stones. The 20 diamonds left
        // after 200 - 180 are too few for another draw.
        Assert.Equal(7, GameManager.soulStone[7]);
        Tap("BonusChest", "OnclickBtn");
        Assert.Equal("Not enough diamonds!", Text("Notice"));
        Assert.False(Shown("BonusChest"));
        Assert.Equal(20, GameManager.totalDiamond);
    }

    [Fact]
    public void EquipmentChestCostsThreeThousandDiamondsForSixItems()
    {
        GameManager.totalDiamond = 3500;
        Map(3);
        Tap("SelectMap", "OnclickTakeItem");
        Tap("GetItem", "OnclickGetItem");
        Assert.Equal(500, GameManager.totalDiamond);
        UnityHost.Run(2f);
        ItemGet[] got = Object.FindObjectsOfType<ItemGet>();
        Assert.Equal(6, got.Length);
        // The six bag items get ids 0 to 5 in order, and each type indexes nameWeapon for the text
        // shown.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, DataController.ItemBags.Select(i => i.ItemID));
        Assert.Equal(6, GameManager.countListItem);
        Assert.All(DataController.ItemBags, i => Assert.InRange(i.TypeOfItem, 0, 18));
        Assert.Equal(DataController.ItemBags.Select(i => GameManager.nameWeapon[i.TypeOfItem]), got.Select(g => g.textMesh.text));

        Tap("GetItem", "OnclickGetItem");
        Assert.Equal("Not enough diamonds!", Text("Notice"));
        // A failed draw leaves the diamonds and the bag unchanged.
        Assert.Equal(500, GameManager.totalDiamond);
        Assert.Equal(6, DataController.ItemBags.Count);
    }
}
