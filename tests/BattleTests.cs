/*
 * These end-to-end battle tests start a stage from the menu or with Battle, run the game in coarse
 * frames, and then check the win or lose screen, the saved PlayerPrefs and GameManager's state.
 * Fight stops as soon as an end screen exists, so its argument is a ceiling, not a fixed length.
 * Touch input goes in through Program.Touch, and Angle reads rotations back as degrees.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 7 (battle) and 8 (goblin mine, dragon stage), past the tutorial.
public class BattleTests : GameTest
{
    // Battle time in coarse frames until the win or lose screen shows, then a little more.
    static void Fight(float seconds)
    {
        // Each pass advances one second, so Fight(60) makes at most 60 passes. The condition is
        // checked before each pass, so an end screen already showing stops the loop at once.
        for (int i = 0; i < seconds && Find("systemWin") == null && Find("systemLose") == null; i++) UnityHost.Run(1f, 0.1f);
        // These two extra seconds run after the end screen appears and before the tests read its
        // texts.
        UnityHost.Run(2f, 0.1f);
    }

    [Fact]
    public void Stage1WithHero0RunsToTheWinScreen()
    {
        GameManager.Tutorial = 10;
        Load("Menu");
        Tap("Menu", "OnclickStart");
        UnityHost.Run(2.5f);
        Tap("Stage1", "OnclickMyseft");
        Tap("Battle", "OnclickStart");
        UnityHost.Run(3f);
        Assert.Equal("GamePlay", Scene);
        Assert.NotNull(Find("Hero0"));
        Fight(60);

        // Three stars are expected, so every star sprite must have reached full scale.
        Assert.All(Find<SystemWinController>().StarsLight, s => Assert.Equal(1f, s.transform.localScale.x));
        // Three goblins of 5 gold each, collected; 20 diamonds for the first clear, with any dropped.
        Assert.Equal("15", Text("coinStage"));
        Assert.Equal("15", Text("coin"));
        Assert.Equal((20 + GameManager.diamondInStage).ToString(), Text("diamond"));
        Assert.Equal(15, PlayerPrefs.GetInt("totalCoin"));
        Assert.Equal(20 + GameManager.diamondInStage, GameManager.totalDiamond);
        Assert.Equal(1, PlayerPrefs.GetInt("key_stage"));
        Assert.Equal(3, PlayerPrefs.GetInt("totalStars"));
        Assert.Equal(3, PlayerPrefsX.GetIntArray("key_star")[0]);

        Tap("systemWin", "OnclickNext");
        UnityHost.Run(3f);
        Assert.Equal("GamePlay", Scene);
        // GameManager.stage counts from 0, so 1 here is the second stage, just as Battle(29) below
        // is stage 30.
        Assert.Equal(1, GameManager.stage);
    }

    [Fact]
    public void Stage30TakesATotemThenTheCastleFallsToTheLoseScreen()
    {
        Battle(29);
        UnityHost.Run(5f, 0.1f);
        Assert.Equal("4", Text("enemies"));
        int first = GameManager.idTotem;
        // Change rerolls the offered totem, and the new one must differ from the first and start
        // at Lv:1.
        Tap("systemStart", "OnclickChange");
        Assert.NotEqual(first, GameManager.idTotem);
        Assert.Equal("Lv:1", Text("level"));
        Tap("systemStart", "OnclickAttack");
        Assert.Null(Find("systemStart"));
        Assert.Equal(GameManager.nameSpriteTotem[GameManager.idTotem], Find("totem").GetComponent<tk2dSprite>().CurrentSprite.name);
        Fight(90);

        Assert.NotNull(Find("systemLose"));
        Assert.Null(Find("systemWin"));
        Assert.Equal("0", Text("enemies"));
        // A lost stage still banks its collected coins, but key_stage stays 0.
        Assert.Equal(GameManager.coinInStage.ToString(), Text("coin"));
        Assert.Equal(GameManager.coinInStage, PlayerPrefs.GetInt("totalCoin"));
        Assert.Equal(0, PlayerPrefs.GetInt("key_stage"));

        Tap("systemLose", "OnclickReplay");
        UnityHost.Run(3f);
        Assert.Equal("GamePlay", Scene);
        Assert.NotNull(Find("systemStart"));
    }

    [Fact]
    public void SkillTapWithEnoughMPCastsAndCoolsDownElseFlashesTheBar()
    {
        GameManager.allHeroBattle = new[] { 0, 1, 2, 3 };
        GameManager.levelHero = new[] { 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 };
        Battle(0);
        UIGamePlayController ui = Find<UIGamePlayController>();
        // 180 + 220 + 180 of the 660 MP; hero 3's skill costs 240.
        for (int i = 0; i < 3; i++) Tap("UIGamePlay", "OnclickSkillHeroes", i);
        // After spending 580 of 660 MP, 80 remain, so the bar's left edge sits at -1 + 80/660,
        // about -0.879, to four places.
        Assert.Equal(-1f + 80f / 660f, ui.clipMP.ClipRect.x, 4);
        Assert.True(Shown(ui.heroCards[0].Layermask));
        Assert.False(ui.heroCards[0].collider.enabled);
        // The mission counter rises once for each skill cast, giving 3.
        Assert.Equal(3, GameManager.progressMission[3]);

        // Hero 3 needs 240 MP but only 80 are left, so nothing is spent: the bar's green drops to
        // 0 and is back to 1 half a second later.
        ui.checkUseSkill(3);
        Assert.Equal(0f, ui.clipMP.color.g);
        Assert.Equal(-1f + 80f / 660f, ui.clipMP.ClipRect.x, 4);
        Assert.False(Shown(ui.heroCards[3].Layermask));
        UnityHost.Run(0.5f);
        Assert.Equal(1f, ui.clipMP.color.g);

        // Hero 0 cools down in 18 s; meanwhile the kills' MP drops fill the bar.
        UnityHost.Run(19f, 0.1f);
        Assert.True(ui.heroCards[0].collider.enabled);
        Assert.False(Shown(ui.heroCards[0].Layermask));
        Assert.True(ui.clipMP.ClipRect.x > -1f + 80f / 660f);
    }

    [Fact]
    public void PauseResumeDoubleSpeedAutoAimReplayAndHome()
    {
        Battle(0);
        UIGamePlayController ui = Find<UIGamePlayController>();
        Tap("UIGamePlay", "OnclickTimeScale");
        // Pause sets timeScale to 0, and Continue restores the doubled speed rather than 1.
        Assert.Equal(2f, Time.timeScale);
        Assert.Equal("X2en", ui.spriteTimeScale.CurrentSprite.name);
        Tap("UIGamePlay", "OnclickPause");
        Assert.Equal(0f, Time.timeScale);
        Tap("systemPause", "OnclickContinue");
        Assert.Null(Find("systemPause"));
        Assert.Equal(2f, Time.timeScale);

        // With auto aim the crossbow waits for an enemy in range; without, it shoots where it aims.
        Assert.Null(Find("Arrow"));
        Tap("UIGamePlay", "ChangeAuto");
        Assert.Equal("AutoOff", ui.spriteAuto.CurrentSprite.name);
        Assert.NotNull(Find("Arrow"));

        Tap("UIGamePlay", "OnclickPause");
        Tap("systemPause", "OnclickReplay");
        UnityHost.Run(3f);
        Assert.Equal("GamePlay", Scene);
        // Replay resets the speed to 1 but keeps auto aim off.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("AutoOff", Find<UIGamePlayController>().spriteAuto.CurrentSprite.name);

        Tap("UIGamePlay", "OnclickPause");
        Tap("systemPause", "OnclickHome");
        UnityHost.Run(3f);
        Assert.Equal("SelectMap", Scene);
    }

    // The angle, in degrees, of a rotation about the z axis.
    static float Angle(Quaternion q) => 2f * Mathf.Atan2(q.z, q.w) * Mathf.Rad2Deg;

    [Fact]
    public void WithAutoAimOffATouchInFrontOfTheCastleAimsTheCrossbowAndItsBolts()
    {
        Battle(0);
        Tap("UIGamePlay", "ChangeAuto");
        CrossbowController bow = Find<CrossbowController>();
        // Screen (1000, 600) is the world's (5, 3.33), up and ahead of the crossbow at (-2.9, -0.2).
        Program.Touch(new Vector2(1000f, 600f), new Vector2(1000f, 600f));
        // With the camera's 1280x720 pixels and orthographic size 5, one pixel is 10/720 units, so
        // (1000, 600) lies 360 and 240 pixels from the centre. The rise from the crossbow is 3.33
        // + 0.2 = 3.533. The check holds to one decimal place.
        Assert.Equal(Mathf.Atan2(3.533f, 8.2f) * Mathf.Rad2Deg, Angle(bow.transform.rotation), 1);
        // The next bolt, a frame after it leaves.
        GameObject[] before = Object.FindObjectsOfType<GameObject>();
        GameObject bolt = null;
        // The loop waits up to 90 frames for an Arrow(Clone) that was not there before, then runs
        // one more frame so its velocity has been set.
        for (int i = 0; i < 90 && bolt == null; i++)
        {
            UnityHost.Frame();
            bolt = Object.FindObjectsOfType<GameObject>().FirstOrDefault(g => g.name == "Arrow(Clone)" && !before.Contains(g));
        }
        UnityHost.Frame();
        Vector2 v = bolt.GetComponent<Rigidbody2D>().velocity;
        // The bolt flies along the run 5 + 2.9 = 7.9 to the touched point.
        Assert.Equal(Mathf.Atan2(3.533f, 7.9f) * Mathf.Rad2Deg, Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg, 1);

        // Behind the castle (x -4.7) a touch leaves the aim.
        Program.Touch(new Vector2(300f, 100f), new Vector2(300f, 100f));
        Assert.Equal(Mathf.Atan2(3.533f, 8.2f) * Mathf.Rad2Deg, Angle(bow.transform.rotation), 1);
    }

    [Fact]
    public void GoblinMineAndADragonStageAreWon()
    {
        GameManager.levelCastle = 20;
        GameManager.levelHero[0] = 20;
        // Map(30) puts key_stage at 30, and the mine and dragon wins must leave it there.
        Map(30);
        Tap("SelectMap", "OnclickGoblinMine");
        UnityHost.Run(3f);
        // The goblin mine runs as stage 120 and skips the start screen.
        Assert.Equal(120, GameManager.stage);
        Assert.Null(Find("systemStart"));
        Fight(150);
        Assert.NotNull(Find("systemWin"));
        // No first-clear diamonds, nothing opens, no replay or next.
        Assert.Equal(GameManager.diamondInStage.ToString(), Text("diamond"));
        Assert.Equal(30, GameManager.key_stage);
        Assert.Null(Find("btnReplay"));
        Assert.Null(Find("btnNext"));
        // A soul dropped is kept and shown on the win screen.
        Assert.Equal(GameManager.SoulDrop.Sum(), GameManager.soulStone.Sum());
        // One SoulHeroDrop is shown for each hero whose soul count dropped above zero.
        Assert.Equal(GameManager.SoulDrop.Count(n => n > 0), Object.FindObjectsOfType<SoulHeroDrop>().Length);

        Tap("systemWin", "OnclickHome");
        UnityHost.Run(3f);
        Tap("SelectMap", "OnclickDragonIsland");
        Tap("Dragon", "OnclickStart");
        UnityHost.Run(3f);
        Assert.True(GameManager.isDragon);
        Fight(150);
        Assert.NotNull(Find("systemWin"));
        // Dragon progress is saved under its own key, while key_stage stays at 30.
        Assert.Equal(1, PlayerPrefs.GetInt("key_stageDragon"));
        Assert.Equal(30, PlayerPrefs.GetInt("key_stage"));
    }
}
