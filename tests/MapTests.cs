/*
 * Checks the map scene: counters, stage sprites and visibility by progress, camera scrolling by
 * drag, red-point hints, and the sound, rate and gift code buttons. It also covers panels gated by
 * stage, battle setup and Dragon Island resets. The tests seed GameManager statics, open the map,
 * tap named handlers and read sprites, texts and positions.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
    /// <summary>
    /// Returns the current sprite name of the tk2dSprite on the named object.
    /// </summary>
    static string Sprite(string name) => Find(name).GetComponent<tk2dSprite>().CurrentSprite.name;

    [Fact]
    public void MapShowsProgressStagesRedPointsAndItsButtons()
    {
        GameManager.Tutorial = 10;
        GameManager.key_stage = 20;
        GameManager.totalCoin = 1234;
        GameManager.totalDiamond = 56;
        GameManager.totalStars = 40;
        GameManager.key_star[0] = 3;
        GameManager.key_star[1] = 1;
        Load("Menu");
        Tap("Menu", "OnclickStart");
        UnityHost.Run(3f);

        Assert.Equal("1234", Text("coins"));
        Assert.Equal("56", Text("diamonds"));
        Assert.Equal("40 /63", Text("stars"));
        // Each stage sprite shows its stars: 3 on stage 1 and 1 on stage 2.
        Assert.Equal("levelIce3", Sprite("Stage1"));
        Assert.Equal("levelIce1", Sprite("Stage2"));
        // With 20 stages passed, stage 21 is shown as the next one and stage 22 stays hidden. The
        // camera starts centred on stage 21.
        Assert.True(Shown("Stage21"));
        Assert.False(Shown("Stage22"));
        Assert.Equal(Find("Stage21").transform.position.x, Camera.main.transform.position.x);
        // A drag off the stages scrolls the map the other way, no further than its left end.
        Program.Touch(new Vector2(10f, 500f), new Vector2(1270f, 500f));
        // The rightward drag would carry the camera far left, but -0.2 is the limit.
        Assert.Equal(-0.2f, Camera.main.transform.position.x);
        Program.Touch(new Vector2(900f, 500f), new Vector2(300f, 500f));
        // A 600-pixel leftward drag moves the camera right by 600 × 10 / 720, about 8.333, so
        // starting from -0.2 it ends near 8.133.
        Assert.Equal(-0.2f + 600f * 10f / 720f, Camera.main.transform.position.x, 3);
        // The battle icon sits 0.15 left of the next stage.
        Assert.Equal(Find("Stage21").transform.position.x - 0.15f, Find("IconBattle").transform.position.x, 3);
        Assert.True(Shown("redCastle"));
        Assert.True(Shown("redMission"));

        Tap("SelectMap", "OnclickBtnSound");
        Assert.Equal(0, GameManager.key_sound);
        Assert.Equal("soundnot", Sprite("btnSound"));
        Assert.True(Find<SelectMapController>().MusicSelectMap.mute);

        Tap("SelectMap", "RateGame");
        Assert.Equal(1, GameManager.rate);
        // The gift code button's URL only shows up in the host's console output. Stdout is
        // captured around the tap and restored before the assert.
        TextWriter stdout = System.Console.Out;
        StringWriter console = new StringWriter();
        System.Console.SetOut(console);
        Tap("SelectMap", "OpenGiftCode");
        System.Console.SetOut(stdout);
        Assert.Contains("OpenURL: https://www.facebook.com/", console.ToString());

        Tap("SelectMap", "OnclickBtnLower", 3);
        Assert.True(Shown("Castle"));
    }

    [Fact]
    public void PanelsGoblinMineAndDragonIslandOpenByStage()
    {
        GameManager.levelCastle = 10;
        Map(4);
        // After Map(4), the castle hint and Dragon Island are hidden. Each gated panel answers
        // with a notice naming the stage it needs: 5, 8 or 10.
        Assert.False(Shown("redCastle"));
        Assert.False(Shown("DragonIsland"));
        Tap("SelectMap", "OnclickBtnLower", 4);
        Assert.Equal("Unlock after pass 5 level!", Text("Notice"));
        Assert.False(Shown("Equipment"));
        Tap("SelectMap", "OnclickBtnLower", 2);
        Assert.Equal("Unlock after pass 8 level!", Text("Notice"));
        Assert.False(Shown("Totems"));
        Tap("SelectMap", "OnclickGoblinMine");
        Assert.Equal("Unlock after pass 10 levels!", Text("Notice"));

        // The refusal used none of the day's visit.
        Map(30);
        Assert.True(Shown("redCastle"));
        Assert.True(Shown("DragonIsland"));
        Tap("SelectMap", "OnclickBtnLower", 4);
        Tap("SelectMap", "OnclickBtnLower", 2);
        Assert.True(Shown("Equipment") && Shown("Totems"));
        Tap("SelectMap", "OnclickGoblinMine");
        Assert.Equal("LoadingGamePlay", Scene);
        // The goblin mine loads its battle as stage 120.
        Assert.Equal(120, GameManager.stage);
        Map(30);
        Tap("SelectMap", "OnclickGoblinMine");
        Assert.Equal("Please coming tomorrow!", Text("Notice"));
    }

    [Fact]
    public void BattleSetupPicksAndUnpicksHeroesAndStarts()
    {
        GameManager.levelHero[1] = 3;
        Map(5);
        Tap("Stage3", "OnclickMyseft");
        Assert.Equal(2, GameManager.stage);
        Assert.True(Shown("Battle"));
        SystemBattleController b = Find<SystemBattleController>();
        // A fresh setup has hero 0 in slot 0, ticked. Hero 1, owned at level 3, is unlocked, and
        // hero 2 is locked.
        Assert.True(Shown("slot0") && Shown(b.imageTickUnit[0]) && !Shown(b.imageTickUnit[1]));
        Assert.False(Shown(Find("card1").GetComponent<HeroesCardController>().imgLock));
        Assert.True(Shown(Find("card2").GetComponent<HeroesCardController>().imgLock));

        Tap("Battle", "OnclickPickHero", 1);
        // The picked hero fills the first free slot, and -1 marks the empty ones.
        Assert.Equal(new[] { 0, 1, -1, -1 }, GameManager.allHeroBattle);
        HeroesSelectedController slot = b.UnitSelected[1].GetComponent<HeroesSelectedController>();
        Assert.Equal("ZeusHead", slot.spriteHero.CurrentSprite.name);
        Assert.Equal("3", slot.textMeshlevel.text);
        Assert.True(Shown(b.imageTickUnit[1]));
        Tap("Battle", "OnclickPickHero", 0);
        // Tapping a picked hero removes it in place: hero 1 keeps slot 1 and slot 0 becomes empty.
        Assert.Equal(new[] { -1, 1, -1, -1 }, GameManager.allHeroBattle);
        Assert.False(Shown("slot0") || Shown(b.imageTickUnit[0]));

        Tap("Battle", "OnclickStart");
        Assert.Equal("LoadingGamePlay", Scene);
    }

    [Fact]
    public void BattleSlotsHoldFourHeroesAndOwnedPacksHide()
    {
        GameManager.key_Pack = new[] { 1, 1 };
        GameManager.allHeroBattle = new[] { 0, 1, 2, 3 };
        GameManager.levelHero[4] = 1;
        Map(5);
        Tap("Stage1", "OnclickMyseft");
        // With both packs owned, the board is expected at local y -0.3.
        Assert.Equal(-0.3f, Find<SystemBattleController>().board.transform.localPosition.y);
        Tap("Battle", "OnclickPickHero", 4);
        // All four slots are full, so picking hero 4 changes nothing.
        Assert.Equal(new[] { 0, 1, 2, 3 }, GameManager.allHeroBattle);
        Tap("Battle", "OnclickHeroesSelected", 2);
        Assert.Equal(new[] { 0, 1, -1, 3 }, GameManager.allHeroBattle);
        Assert.False(Shown("slot2"));
        Tap("Battle", "OnclickPickHero", 4);
        // Freeing slot 2 lets the next pick fill that gap rather than a later slot.
        Assert.Equal(new[] { 0, 1, 4, 3 }, GameManager.allHeroBattle);
    }

    [Fact]
    public void DragonIslandResetsForDiamondsAndStopsAtItsLastStage()
    {
        GameManager.key_stageDragon = 6;
        GameManager.totalDiamond = 150;
        Map(30);
        Tap("SelectMap", "OnclickDragonIsland");
        Assert.Equal("Stage 7", Text("stage"));
        // With 6 dragon stages done the display shows stage 7, and a reset costs 100 diamonds.
        Assert.Equal("100", Text("resetCost"));
        Tap("Dragon", "OnClickResetDragon");
        Assert.Equal(50, GameManager.totalDiamond);
        Assert.Equal("Stage 1", Text("stage"));
        // After one reset the cost rises to 150, more than the 50 left, so the next reset is
        // refused and the diamonds stay at 50.
        Assert.Equal("150", Text("resetCost"));
        Assert.Equal("Dragon stages reset successful!!!", Text("message"));
        Tap("Dragon", "OnClickResetDragon");
        Assert.Equal(50, GameManager.totalDiamond);
        Assert.Equal("Not enough diamond!!!", Text("message"));

        GameManager.key_stageDragon = 100;
        Map(30);
        Tap("SelectMap", "OnclickDragonIsland");
        Assert.Equal("Max", Text("stage"));
        // At stage 100 the display reads Max, and the start button's collider is off, so it takes
        // no taps.
        Assert.False(Find("btnStart").GetComponent<BoxCollider>().enabled);
    }
}
