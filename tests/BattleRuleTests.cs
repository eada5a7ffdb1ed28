using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Enemy = Spine.EnemyController;

// The battle's rules: damage to enemies, their drops, the castle's hits and stars, the screens' bonuses.
public class BattleRuleTests : GameTest
{
    // A stage's battle standing still: nothing moves or shoots while isStop.
    static UIGamePlayController Still(int stage = 0)
    {
        UIGamePlayController ui = Battle(stage);
        GameManager.isStop = true;
        return ui;
    }

    static Enemy NewEnemy(int maxhp, int armor)
    {
        GameObject go = Object.Instantiate(Resources.Load("Enemy/0"), new Vector3(5f, -1f, 0f), Quaternion.identity) as GameObject;
        Enemy e = go.GetComponent<Enemy>();
        e.SetDataEnemy(new level1 { maxhp = maxhp, armor = armor, gold = 7, mp = 40 });
        return e;
    }

    [Fact]
    public void EnemyDamageTakesCritArmorReductionAndPenetrationAndDiesOnce()
    {
        Still();
        Enemy e = NewEnemy(200, 10);
        e.get_hit(30, false, 0, 0f);
        UnityHost.Frame();
        Assert.Equal("-20", Text("TextDamage"));
        e.get_hit(30, true, 0, 0f);     // the crit doubles before the armor: 50
        e.get_hit(30, false, 4, 0f);    // armor less dmgReduce: 24
        e.get_hit(30, false, 0, 50f);   // half the armor gets through: 25
        e.get_hit(5, false, 20, 0f);    // dmgReduce beyond the armor: 5
        e.get_hit(5, false, 0, 0f);     // the armor stops all but 1
        Assert.Equal(75f, e.curHpEnemy);
        Assert.Equal(-1f + 75f / 200f, e.clipHP.ClipRect.x, 4);

        e.get_hit(100, false, 0, 0f);
        e.get_hit(100, false, 0, 0f);
        Assert.True(e.isDeath);
        Assert.Equal(-15f, e.curHpEnemy);
        UnityHost.Run(1.5f);
        Assert.True(e == null);
        Assert.Equal("7", Text("coinStage"));
        Assert.Equal(7, GameManager.totalCoin);
    }

    [Fact]
    public void KillsDropCoinsAndNowAndThenDiamondsItemsAndSoulsThatTheLoseScreenShows()
    {
        UIGamePlayController ui = Still();
        int bag = DataController.ItemBags.Count;
        for (int i = 0; i < 300; i++) NewEnemy(10, 0).get_hit(10, false, 0, 0f);
        UnityHost.Run(1.5f);
        Assert.Equal(2100, GameManager.totalCoin);
        Assert.InRange(GameManager.totalDiamond, 1, 299);
        Assert.Equal(GameManager.diamondInStage, GameManager.totalDiamond);
        Assert.NotEmpty(GameManager.idItemDrop);
        Assert.Equal(bag + GameManager.idItemDrop.Count, DataController.ItemBags.Count);
        Assert.InRange(GameManager.SoulDrop[0], 1, 299);
        Assert.Equal(GameManager.SoulDrop[0], GameManager.soulStone[0]);

        ui.Lose();
        UnityHost.Run(3.5f);
        Assert.Equal(GameManager.idItemDrop.Count, Object.FindObjectsOfType<ItemDrop>().Length);
        Assert.Equal("x" + GameManager.SoulDrop[0], Text("number"));
    }

    [Fact]
    public void CastleTakesHitsThroughDodgeDefenseAndRockhideGivesStarsByHPAndLosesOnce()
    {
        GameManager.levelCastle = 2;   // 1200 HP, defense 8: a hit of d takes d * 100 / 108
        Still();
        CastleController c = Find<CastleController>();
        c.get_hit(432);
        Assert.Equal(3, c.checkStar());   // 800 of 1200 left
        c.get_hit(27);
        Assert.Equal(2, c.checkStar());   // 775
        GameManager.DodgeCastle = 100;
        c.get_hit(999);
        Assert.Equal(-1f + 775f / 1200f, c.clipHP.ClipRect.x, 4);
        GameManager.DodgeCastle = 0;
        c.get_hit(405);
        Assert.Equal(2, c.checkStar());   // 400
        c.get_hit(27);
        Assert.Equal(1, c.checkStar());   // 375
        for (int i = 0; i < 4; i++) c.BuffHPCastle();   // + 240 each, up to 1200
        Assert.Equal(0f, c.clipHP.ClipRect.x, 4);
        GameManager.idTotem = 4;          // Rockhide level 1: defense 8.4
        c.get_hit(433);
        Assert.Equal(3, c.checkStar());   // 800.5

        c.get_hit(2000);
        c.get_hit(2000);
        UnityHost.Run(3.5f);
        Assert.Single(Object.FindObjectsOfType<SystemLoseController>());
    }

    // The hero's bullets hold two damages: its own and, on the attack2 that the item makes stronger, five times that and more.
    [Fact]
    public void AnItemOfType4MakesOneAttack2FiveTimesAsStrong()
    {
        Load("Menu");
        DataController.ItemBags.Add(ItemController.Create(7, 4, 1, 1));
        DataController.GetListBagByIDHero(0).IDItem1 = 7;
        GameManager.levelStarHero[0] = 5;
        Battle(0);
        GameManager.DodgeCastle = 100;
        NewEnemy(int.MaxValue, 0);
        HeroesBattleGameplay hero = Find<HeroesBattleGameplay>();
        HashSet<int> damage = new HashSet<int>();
        string next = "attack2";
        // Until the bullet of the attack that follows the attack2 is out.
        for (int frame = 0, after = 0; frame < 3000 && after < 25; frame++)
        {
            UnityHost.Frame();
            if (hero.skeletonHeroes.AnimationName == next) next = next == "attack2" ? "attack" : null;
            if (next == null) after++;
            foreach (BulletController b in Object.FindObjectsOfType<BulletController>())
                if (b.name == "Bullet(Clone)") damage.Add(b.damageBl);
        }
        Assert.Null(next);
        Assert.Equal(2, damage.Count);
        Assert.True(damage.Max() >= 5 * damage.Min());
    }

    // Talent 12's bonus coins without talent 11, the Golden totem on top, talent 15's diamonds on both screens.
    [Fact]
    public void WinAndLoseScreensAddTheirTalentAndTotemBonuses()
    {
        GameManager.levelTalent[12] = 2;   // 20 % more coins
        GameManager.levelTalent[15] = 1;   // 10 % more diamonds
        UIGamePlayController ui = Still(34);
        GameManager.coinInStage = 200;
        GameManager.diamondInStage = 30;
        ui.WinStage();
        UnityHost.Run(3.5f);
        Assert.Equal("(+40)", Text("coinBonus"));
        Assert.Equal("80", Text("diamond"));   // 30 + 50 for the first clear of stage 35
        Assert.Equal("(+8)", Text("diamondBonus"));
        Assert.Equal(40, GameManager.totalCoin);
        Assert.Equal(58, GameManager.totalDiamond);
        Object.Destroy(Find("systemWin"));

        GameManager.idTotem = 2;           // Golden level 1: 10 % more
        ui.Lose();
        UnityHost.Run(3.5f);
        Assert.Equal("(+60)", Text("coinBonus"));
        Assert.Equal("(+3)", Text("diamondBonus"));
        Assert.Equal(100, GameManager.totalCoin);
        Assert.Equal(61, GameManager.totalDiamond);
    }
}
