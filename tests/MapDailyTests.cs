/*
 * Checks the daily refresh that runs when the map loads: the mine count reset, the saved day and
 * the 14-day sign-in calendar. Here 2 marks a claimed day, 1 the open day and 0 a later day. The
 * constructor starts a time server for each test, and the tests steer the refresh through _saveDay
 * and countBonusSignIn.
 */
using System;
using System.Linq;
using Xunit;

// The daily refresh asks the time server when the map comes alive.
public class MapDailyTests : GameTest
{
    public MapDailyTests() { GameServer.Start(); }

    [Fact]
    public void ANewDayResetsTheMineMovesTheCalendarOnAndItsRewardIsClaimedOnce()
    {
        GameManager.countGolbin = 1;
        GameManager.BonusSignIn[0] = 2;
        Map();
        Assert.Equal(0, GameManager.countGolbin);
        Assert.Equal(DateTime.Now.DayOfYear, GameManager._saveDay);
        // Day 1 was claimed, so the new day opens day 2 and the selection marker moves onto it.
        Assert.Equal(new[] { 2, 1, 0 }, GameManager.BonusSignIn.Take(3));
        SignInController panel = Find<SignInController>();
        Assert.Equal(Find("day2").transform.position, panel.Selected.transform.position);

        int coins = GameManager.totalCoin;
        Tap("SignIn", "OnclickReceive");
        // Day 2 pays 20000 coins, and its button is then disabled.
        Assert.Equal(coins + 20000, GameManager.totalCoin);
        Assert.Equal("Received", panel.textMeshbtnReceive.text);
        Assert.False(panel.btnReceive.GetComponent<UnityEngine.BoxCollider>().enabled);
        Tap("SignIn", "OnclickClose");

        // Back on the map later that day, the session's panel count cleared: nothing moves on.
        GameManager.countBonusSignIn = 0;
        GameManager.countGolbin = 1;
        Map();
        Assert.False(Shown("SignIn"));
        Assert.Equal(new[] { 2, 2, 0 }, GameManager.BonusSignIn.Take(3));
        Assert.Equal(1, GameManager.countGolbin);
    }

    [Fact]
    public void AFullCalendarStartsOverAnUnclaimedDayWaitsAndNothingRefreshesOfflineOrInTheTutorial()
    {
        GameManager.BonusSignIn = Enumerable.Repeat(2, 14).ToArray();
        Map();
        // With all 14 days claimed, the calendar restarts with only day 1 open.
        Assert.Equal(new[] { 1 }.Concat(new int[13]), GameManager.BonusSignIn);
        Assert.True(Shown("SignIn"));

        GameManager._saveDay = 0;
        GameManager.countBonusSignIn = 0;
        Map();
        // Day 1 was never claimed, so another new day leaves it open instead of moving on.
        Assert.Equal(new[] { 1, 0 }, GameManager.BonusSignIn.Take(2));

        GameManager._saveDay = 0;
        GameServer.Stop();
        Map();
        // With no server, or a server error page, _saveDay stays at 0, so no refresh ran.
        Assert.Equal(0, GameManager._saveDay);
        using (Serve(method => (500, "<html>Server error</html>")))
        {
            Map();
        }
        Assert.Equal(0, GameManager._saveDay);

        GameServer.Start();
        GameManager.Tutorial = 3;
        Load("SelectMap");
        // Tutorial step 3 skips the refresh even with the server up.
        Assert.Equal(0, GameManager._saveDay);
    }

    [Fact]
    public void AHeroDayUnlocksTheHeroOrGivesSoulStonesWhenItIsOwned()
    {
        for (int owned = 0; owned < 2; owned++)
        {
            GameManager.BonusSignIn = new[] { 2, 2 }.Concat(new int[12]).ToArray();
            // Each pass forces a fresh day with days 1 and 2 claimed, so day 3 is open again.
            GameManager._saveDay = GameManager.countBonusSignIn = 0;
            Map();
            Tap("SignIn", "OnclickReceive");
        }
        Assert.Equal(1, GameManager.levelHero[7]);
        Assert.Equal(2, GameManager.levelStarHero[7]);
        // The first pass unlocked hero 7, and the second, with hero 7 now owned, gave 14 soul
        // stones instead.
        Assert.Equal(14, GameManager.soulStone[7]);
    }
}
