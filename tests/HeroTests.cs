/*
 * Exercises the hero info screen opened from the map: level-up, evolving with soul stones, skill
 * upgrades and browsing between heroes. Each test seeds GameManager statics, opens the screen
 * through Info, taps handlers and reads the text meshes. This checks the shown numbers and the
 * stored state together.
 */
using Xunit;

public class HeroTests : GameTest
{
    /// <summary>
    /// Opens the map with Map(5), then the heroes panel, then the given hero's card. It returns the
    /// info controller that later taps act on.
    /// </summary>
    static InfoHeroesController Info(int hero)
    {
        Map(5);
        Tap("SelectMap", "OnclickBtnLower", 0);
        Tap("Heroes", "OnclickHeroes", hero);
        return Find<InfoHeroesController>();
    }

    [Fact]
    public void HeroInfoShowsStatsLevelsUpEvolvesBrowsesAndUpgradesSkills()
    {
        GameManager.levelHero[0] = 4;
        GameManager.levelCastle = 10;
        GameManager.totalCoin = 2000;
        GameManager.soulStone[0] = 10;
        InfoHeroesController c = Info(0);
        Assert.Equal("Lv: 4", c.textMeshLevel.text);
        Assert.Equal(new[] { "66", "0.85", "5.5", "0" }, System.Array.ConvertAll(c.textMeshInfo, t => t.text));
        Assert.Equal("+11", c.textMeshInfoNext[0].text);
        // The price is the cost of the next level. 2000 coins minus 500 leaves the 1500 checked
        // after the tap, and the next price rises to 600.
        Assert.Equal("500", c.textMeshprice.text);
        // Soul stones read as owned/needed. Evolving takes 7 of the 10, leaving "3/14", with 14
        // needed for the next star.
        Assert.Equal("10/7", c.textMeshSoulStone.text);

        Tap("InfoHeroes", "OnclickUpgradeLevelHr");
        Assert.Equal(1500, GameManager.totalCoin);
        Assert.Equal("Lv: 5", c.textMeshLevel.text);
        Assert.Equal("600", c.textMeshprice.text);
        // The hero's card on the panel behind must show the new level too, not just the info
        // screen.
        Assert.Equal("5", Find<SystemHeroesController>().boardHero[0].GetComponent<HeroesInfoController>().textMeshLevel.text);

        Tap("InfoHeroes", "OnclickEvolve");
        Assert.Equal(2, GameManager.levelStarHero[0]);
        Assert.Equal("3/14", c.textMeshSoulStone.text);
        Assert.Equal("starCard", c.stars[1].CurrentSprite.name);
        Assert.Equal("297", c.textMeshInfo[0].text);

        Tap("InfoHeroes", "OnclickUpgradeSkill");
        Tap("UpgradeSkill", "OnclickUpgrade", 0);
        UpgradeSkillController s = Find<UpgradeSkillController>();
        // The skill level-up costs 200 (1500 to 1300), and the next one is priced at 400.
        Assert.Equal(1300, GameManager.totalCoin);
        Assert.Equal(2f, GameManager.levelSkilHero[0].x);
        Assert.Equal("Lv: 2", s.textMeshLevelSkill[0].text);
        Assert.Equal("400", s.textMeshprice[0].text);
        Tap("UpgradeSkill", "OnclickClose");

        Tap("InfoHeroes", "OnclickNext");
        Assert.True(Shown(c.LockHeroes));
        Assert.Equal("Lv: 1", c.textMeshLevel.text);
        Tap("InfoHeroes", "OnclickBack");
        Assert.True(Shown(c.textMeshInfoNext[0].gameObject));
        Tap("InfoHeroes", "OnclickBack");
        // Browsing wraps around. Next from hero 0 reaches locked hero 1, Back returns to hero 0,
        // and one more Back lands on hero 10.
        Assert.Equal(10, c.idHr);
        Assert.Equal("TraxexCard", c.spriteHr.CurrentSprite.name);
    }

    [Fact]
    public void LevelUpAndEvolveKeepTheirLimits()
    {
        GameManager.levelHero[10] = 100;
        GameManager.levelHero[2] = 1;
        GameManager.levelStarHero[0] = 5;
        GameManager.levelStarHero[2] = 2;
        GameManager.soulStone[0] = 12;
        GameManager.soulStone[2] = 99;
        InfoHeroesController c = Info(0);
        Tap("InfoHeroes", "OnclickUpgradeLevelHr");
        // Hero 0's level-up is refused first for the castle level and then, once the castle is
        // raised, for coins. Both refusals leave the level at 1.
        Assert.Equal("Upgrade your castle first!", Text("Notice"));
        GameManager.levelCastle = 5;
        Tap("InfoHeroes", "OnclickUpgradeLevelHr");
        Assert.Equal("Not enough coins!", Text("Notice"));
        Assert.Equal(1, GameManager.levelHero[0]);

        // At five stars the spare stones turn into diamonds.
        Tap("InfoHeroes", "OnclickEvolve");
        // The 12 stones became 120 diamonds, and the stone count drops to zero.
        Assert.Equal(120, GameManager.totalDiamond);
        Assert.Equal("0", c.textMeshSoulStone.text);

        Tap("InfoHeroes", "OnclickBack");
        // Back from hero 0 wraps to hero 10, whose level of 100 shows as Max and refuses a
        // level-up.
        Assert.Equal("Max", c.textMeshprice.text);
        Tap("InfoHeroes", "OnclickUpgradeLevelHr");
        Assert.Equal("Max!", Text("Notice"));

        Tap("InfoHeroes", "OnclickNext");
        Tap("InfoHeroes", "OnclickNext");
        // Two Nexts reach hero 1, which has no level and so is locked.
        Tap("InfoHeroes", "OnclickUpgradeLevelHr");
        Assert.Equal("Unlock this hero first!", Text("Notice"));
        Tap("InfoHeroes", "OnclickNext");
        Assert.Equal("99/14", c.textMeshSoulStone.text);
        Tap("InfoHeroes", "OnclickEvolve");
        Assert.Equal(3, GameManager.levelStarHero[2]);
        // Evolving hero 2 spends 14 of its 99 stones. 85 remain and the next star needs 100, so
        // the next tap is refused and the stars stay at 3.
        Assert.Equal("85/100", c.textMeshSoulStone.text);
        Tap("InfoHeroes", "OnclickEvolve");
        Assert.Equal("Not enough soul stones!", Text("Notice"));
        Assert.Equal(3, GameManager.levelStarHero[2]);
    }

    [Fact]
    public void SkillsRiseToHalfTheHeroLevelForCoins()
    {
        GameManager.levelHero[0] = 9;
        GameManager.levelSkilHero[0].x = 3;
        GameManager.totalCoin = 700;
        Info(0);
        Tap("InfoHeroes", "OnclickUpgradeSkill");
        UpgradeSkillController s = Find<UpgradeSkillController>();
        // Skill 1 stays locked, with its button off, while the hero has fewer than 3 stars.
        Assert.False(s.btnUpgrade[1].enabled);
        Assert.True(Shown(s.lockSkills[1]));
        Tap("UpgradeSkill", "OnclickUpgrade", 0);
        // Going from skill level 3 to 4 costs 600 coins. With hero level 9 the cap is 4 (half of
        // 9, rounded down), so the next tap is refused.
        Assert.Equal(4f, GameManager.levelSkilHero[0].x);
        Assert.Equal(100, GameManager.totalCoin);
        Tap("UpgradeSkill", "OnclickUpgrade", 0);
        Assert.Equal("Upgrade your hero first!", Text("Notice"));
        Assert.Equal(4f, GameManager.levelSkilHero[0].x);

        GameManager.levelStarHero[0] = 3;
        // The skill screen reads the star level when it opens, so it is closed and reopened after
        // the stars are set.
        Tap("UpgradeSkill", "OnclickClose");
        Tap("InfoHeroes", "OnclickUpgradeSkill");
        s = Find<UpgradeSkillController>();
        Assert.True(s.btnUpgrade[1].enabled);
        Tap("UpgradeSkill", "OnclickUpgrade", 1);
        // The 100 coins left are not enough for skill 1, whose level stays at 1.
        Assert.Equal("Not enough coins!", Text("Notice"));
        Assert.Equal(1f, GameManager.levelSkilHero[0].y);
    }
}
