using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MapDailyTests : OnlineTest
{
    // The map as a player reaches it: the game starts on Menu first.
    static void Map()
    {
        Load("Menu");
        Load("SelectMap");
    }

    [Fact]
    public void ANewDayResetsTheMineMovesTheCalendarOnAndItsRewardIsClaimedOnce()
    {
        GameManager.Tutorial = 10;
        GameManager.countGolbin = 1;
        GameManager.BonusSignIn[0] = 2;
        Map();
        Assert.Equal(0, GameManager.countGolbin);
        Assert.Equal(DateTime.Now.DayOfYear, GameManager._saveDay);
        Assert.Equal(new[] { 2, 1, 0 }, GameManager.BonusSignIn.Take(3));
        SignInController panel = Find<SignInController>();
        Assert.Equal(Find("day2").transform.position, panel.Selected.transform.position);

        int coins = GameManager.totalCoin;
        Tap("SignIn", "OnclickReceive");
        Assert.Equal(coins + 20000, GameManager.totalCoin);
        Assert.Equal("Received", panel.textMeshbtnReceive.text);
        Assert.False(panel.btnReceive.GetComponent<BoxCollider>().enabled);
        Tap("SignIn", "OnclickClose");

        // Back on the map later that day, the session's panel count cleared: nothing moves on.
        GameManager.countBonusSignIn = 0;
        GameManager.countGolbin = 1;
        Load("SelectMap");
        Assert.Null(Find("SignIn"));
        Assert.Equal(new[] { 2, 2, 0 }, GameManager.BonusSignIn.Take(3));
        Assert.Equal(1, GameManager.countGolbin);
    }

    [Fact]
    public void AFullCalendarStartsOverAnUnclaimedDayWaitsAndNothingRefreshesOfflineOrInTheTutorial()
    {
        GameManager.Tutorial = 10;
        GameManager.BonusSignIn = Enumerable.Repeat(2, 14).ToArray();
        Map();
        Assert.Equal(new[] { 1 }.Concat(new int[13]), GameManager.BonusSignIn);
        Assert.NotNull(Find("SignIn"));

        GameManager._saveDay = 0;
        GameManager.countBonusSignIn = 0;
        Load("SelectMap");
        Assert.Equal(new[] { 1, 0 }, GameManager.BonusSignIn.Take(2));

        GameManager._saveDay = 0;
        GameServer.Stop();
        Load("SelectMap");
        Assert.Equal(0, GameManager._saveDay);

        GameServer.Start();
        GameManager.Tutorial = 3;
        Load("SelectMap");
        Assert.Equal(0, GameManager._saveDay);
    }

    [Fact]
    public void AHeroDayUnlocksTheHeroOrGivesSoulStonesWhenItIsOwned()
    {
        GameManager.BonusSignIn = new[] { 2, 2, 1 }.Concat(new int[11]).ToArray();
        for (int owned = 0; owned < 2; owned++)
        {
            GameManager.BonusSignIn[2] = 1;
            UnityEngine.Object.Instantiate(Resources.Load("SelectMap/SignIn"));
            UnityHost.Frame();
            Tap("SignIn", "OnclickReceive");
            Tap("SignIn", "OnclickClose");
        }
        Assert.Equal(1, GameManager.levelHero[7]);
        Assert.Equal(2, GameManager.levelStarHero[7]);
        Assert.Equal(14, GameManager.soulStone[7]);
    }

    [Fact]
    public void TheGoblinMineRefusesBelowStageTenWithoutUsingTheDaysVisit()
    {
        GameManager.key_stage = 9;
        Map();
        for (int i = 0; i < 2; i++)
        {
            Tap("SelectMap", "OnclickGoblinMine");
            Assert.Equal("Unlock after pass 10 levels!", Text("Notice"));
        }
        Assert.Equal(0, GameManager.countGolbin);

        GameManager.key_stage = 10;
        Tap("SelectMap", "OnclickGoblinMine");
        Assert.Equal("LoadingGamePlay", SceneManager.GetActiveScene().name);
        Assert.Equal(120, GameManager.stage);

        Load("SelectMap");
        Tap("SelectMap", "OnclickGoblinMine");
        Assert.Equal("Please coming tomorrow!", Text("Notice"));
        Assert.Equal("SelectMap", SceneManager.GetActiveScene().name);
    }
}
