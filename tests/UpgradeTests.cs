/*
 * Exercises the map's upgrade panels: the castle at lower index 3 paid with coins, talents at
 * index 1 paid with stars, and totems at index 2 paid with diamonds. Each test seeds GameManager
 * levels and currencies, calls Map, opens a panel, taps its buttons and then checks both
 * GameManager and the labels. A refusal for missing currency shows a Notice and changes nothing,
 * and at each top level an upgrade does nothing.
 */
using Xunit;

public class UpgradeTests : GameTest
{
    [Fact]
    public void CastleShowsItsGradeAndUpgradesForCoins()
    {
        GameManager.levelCastle = 2;
        GameManager.totalCoin = 1000;
        Map(5);
        Tap("SelectMap", "OnclickBtnLower", 3);
        Assert.Equal("Lv:2", Text("level"));
        Assert.Equal(new[] { "28", "8", "1200" }, new[] { Text("attack"), Text("defense"), Text("hp") });
        Assert.Equal(new[] { "+8", "+3", "+200" }, new[] { Text("attackGain"), Text("defenseGain"), Text("hpGain") });
        Assert.Equal("450", Text("price"));

        // The upgrade spends the 450 shown: 1000 − 450 = 550, attack becomes 28 + 8 = 36, and the
        // next price is 600.
        Tap("Castle", "OnclickUpgrade");
        Assert.Equal(550, GameManager.totalCoin);
        Assert.Equal(3, GameManager.levelCastle);
        Assert.Equal("Lv:3", Text("level"));
        Assert.Equal("36", Text("attack"));
        Assert.Equal("600", Text("price"));
        Assert.True(Shown("EffUpTown"));
    }

    [Fact]
    public void CastleStaysBelowStagePlusFourAndItsMax()
    {
        GameManager.levelCastle = 4;
        Map(1);
        Assert.True(Shown("redCastle"));
        Tap("SelectMap", "OnclickBtnLower", 3);
        Tap("Castle", "OnclickUpgrade");
        Assert.Equal("Not enough coins!", Text("Notice"));
        GameManager.totalCoin = 5000;
        // Level 4 to 5 costs 750 (5000 − 4250), so prices run 450, 600, 750 in steps of 150.
        Tap("Castle", "OnclickUpgrade");
        Assert.Equal(5, GameManager.levelCastle);
        Assert.False(Shown("redCastle"));
        // At level 5 after Map(1) a further upgrade is refused with a notice and costs nothing.
        Tap("Castle", "OnclickUpgrade");
        Assert.Equal("You can upgrade your castle after passed 2 level!", Text("Notice"));
        Assert.Equal(5, GameManager.levelCastle);
        Assert.Equal(4250, GameManager.totalCoin);

        // At level 100 there is no badge and no next-level block, and upgrading changes neither
        // the level nor the coins.
        GameManager.levelCastle = 100;
        Map(119);
        Assert.False(Shown("redCastle"));
        Tap("SelectMap", "OnclickBtnLower", 3);
        Assert.Equal("Max level", Text("price"));
        Assert.False(Shown("next"));
        Tap("Castle", "OnclickUpgrade");
        Assert.Equal(100, GameManager.levelCastle);
        Assert.Equal(4250, GameManager.totalCoin);
    }

    [Fact]
    public void TalentsUpgradeWithStarsInRowOrderAndReset()
    {
        GameManager.totalStars = 10;
        GameManager.key_star[0] = 3;
        GameManager.key_star[1] = 3;
        GameManager.key_star[2] = 2;
        Map(3);
        Tap("SelectMap", "OnclickBtnLower", 1);
        SystemTalentController t = Find<SystemTalentController>();
        Assert.Equal("10", t.textMeshStars.text);
        Assert.Equal("UPGRADE 2", t.textMeshUpgrade.text);
        Assert.Equal("Increase attack of castle: 0%", t.textmeshDes.text);
        // Talent 1 stays locked until talent 0 has a level.
        Assert.False(Find("talent1").GetComponent<UnityEngine.BoxCollider>().enabled);

        Tap("Talents", "OnclickUpgrade");
        Assert.Equal(8, GameManager.totalStars);
        Assert.Equal(1, GameManager.levelTalent[0]);
        Assert.Equal("8", t.textMeshStars.text);
        Assert.Equal("1", t.textMeshlevelTalent[0].text);
        // Level 0 cost 2 and level 1 costs 3; level 1 gives the castle 5% attack.
        Assert.Equal("UPGRADE 3", t.textMeshUpgrade.text);
        Assert.Equal("Increase attack of castle: 5%", t.textmeshDes.text);
        Assert.True(Find("talent1").GetComponent<UnityEngine.BoxCollider>().enabled);

        Tap("Talents", "OnclickTalent", 1);
        Assert.Equal("Fatal Shot", t.textMeshNameSkill.text);
        Tap("Talents", "OnclickUpgrade");
        Assert.Equal(6, GameManager.totalStars);
        Assert.Equal(1, GameManager.levelTalent[1]);

        Tap("Talents", "OnclickReset");
        // Reset zeroes all 16 talents, locks talent 1 again and sets the stars to 8, the key_star
        // sum 3 + 3 + 2, not the 10 set at the start.
        Assert.Equal(8, GameManager.totalStars);
        Assert.Equal(new int[16], GameManager.levelTalent);
        Assert.Equal("8", t.textMeshStars.text);
        Assert.False(Find("talent1").GetComponent<UnityEngine.BoxCollider>().enabled);
    }

    [Fact]
    public void TalentsStopAtLevelFiveAndWithoutStars()
    {
        GameManager.totalStars = 4;
        GameManager.levelTalent[4] = 5;
        GameManager.levelTalent[5] = 3;
        Map(3);
        Tap("SelectMap", "OnclickBtnLower", 1);
        SystemTalentController t = Find<SystemTalentController>();
        Tap("Talents", "OnclickTalent", 4);
        Assert.Equal("MAX LEVEL", t.textMeshUpgrade.text);
        Tap("Talents", "OnclickUpgrade");
        Assert.Equal(5, GameManager.levelTalent[4]);
        Assert.Equal(4, GameManager.totalStars);

        Tap("Talents", "OnclickTalent", 5);
        // A talent at level 3 costs 5, in line with 2 at level 0 and 3 at level 1; with 4 stars it
        // is refused.
        Assert.Equal("UPGRADE 5", t.textMeshUpgrade.text);
        Tap("Talents", "OnclickUpgrade");
        Assert.Equal("Not enough stars!", Text("Notice"));
        Assert.Equal(3, GameManager.levelTalent[5]);
        Assert.Equal(4, GameManager.totalStars);
    }

    [Fact]
    public void TotemsUpgradeWithDiamondsUpToLevelFive()
    {
        GameManager.totalDiamond = 120;
        GameManager.levelTotem[5] = 5;
        Map(8);
        Tap("SelectMap", "OnclickBtnLower", 2);
        SystemTotemController t = Find<SystemTotemController>();
        // Totem 0 starts at level 1 for 50 diamonds with 10% MP; after the upgrade 120 − 50 = 70
        // remain, so the next price of 100 is refused.
        Assert.Equal("50", t.textMeshPrice.text);
        Assert.Equal("MP increased by 10%", t.textMeshDesTotem.text);
        Tap("Totems", "OnclickUpgradeTotem");
        Assert.Equal(70, GameManager.totalDiamond);
        Assert.Equal("Lv:2", t.textMeshLevelTotem[0].text);
        Assert.Equal("100", t.textMeshPrice.text);
        Assert.Equal("MP increased by 15%", t.textMeshDesTotem.text);
        Tap("Totems", "OnclickUpgradeTotem");
        Assert.Equal("Not enough diamonds!", Text("Notice"));
        Assert.Equal(2, GameManager.levelTotem[0]);

        Tap("Totems", "OnclickTotem", 3);
        Assert.Equal("Attack of castle and heroes increased by 5%", t.textMeshDesTotem.text);

        Tap("Totems", "OnclickTotem", 5);
        // Totem 5, seeded at level 5, keeps its level and all 1000 diamonds on upgrade.
        Assert.Equal("Max level", t.textMeshPrice.text);
        GameManager.totalDiamond = 1000;
        Tap("Totems", "OnclickUpgradeTotem");
        Assert.Equal(5, GameManager.levelTotem[5]);
        Assert.Equal(1000, GameManager.totalDiamond);
    }
}
