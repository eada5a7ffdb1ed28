/*
 * These tests cover the game's video rewards and interstitials: the map's gift video, the win
 * screen's double-coins video, and the interstitial shown between won stages. Each test taps named
 * objects, advances the game with UnityHost.Run, and then checks GameManager's totals and the
 * texts on screen.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void GiftVideoGrants35DiamondsOrTwoSoulStones()
    {
        GameManager.levelHero[4] = 1;
        var seen = new HashSet<bool>();
        // The loop runs until both reward kinds have been seen, with at most ten tries. If ten
        // tries draw only diamonds or only soul stones, the final count assertion fails.
        for (int i = 0; i < 10 && seen.Count < 2; i++)
        {
            // The button hides once used, until the map opens again.
            Map();
            Assert.True(Shown("btnGift"));
            Tap("SelectMap", "OnclickGiftVideo");
            SystemGiftController gift = Find<SystemGiftController>();
            bool diamond = Shown(gift.bonusDiamond);
            int d = GameManager.totalDiamond, h = SystemGiftController.typeSoul, s = GameManager.soulStone[h];
            Assert.Contains(h, new[] { 0, 4 });
            Tap("GiftVideo", "OnclickWatch");
            UnityHost.Run(1f);
            Assert.Equal(diamond ? d + 35 : d, GameManager.totalDiamond);
            Assert.Equal(diamond ? s : s + 2, GameManager.soulStone[h]);
            Assert.Equal("The Gift has been received successfully!", Text("message"));
            seen.Add(diamond);
        }
        Assert.Equal(2, seen.Count);
        Assert.False(Shown(Find<SelectMapController>().Gift));
    }

    [Fact]
    public void AWinsVideoDoublesTheStagesCoins()
    {
        UIGamePlayController ui = Battle(0);
        GameManager.coinInStage = 120;
        ui.WinStage();
        UnityHost.Run(3.5f);
        Assert.Equal("120", Text("coin"));
        int coins = GameManager.totalCoin;
        Tap("systemWin", "OnClickDoubleGold");
        // The doubled amount is credited at once, but the coin text only reads 240 after three
        // more seconds.
        Assert.Equal(coins + 120, GameManager.totalCoin);
        Assert.False(Shown(Find<SystemWinController>().btnWatchDouble));
        UnityHost.Run(3f);
        Assert.Equal("240", Text("coin"));
    }

    [Fact]
    public void InterstitialShowsAfterEverySecondWinFromStage5UnlessTheRatingPromptDoes()
    {
        UIGamePlayController ui = Battle(0);
        var shown = new List<string>();
        for (int w = 1; w <= 6; w++)
        {
            InterstitialAd ad = AdsVideoController.interstitial;
            System.IO.TextWriter stdout = System.Console.Out;
            System.IO.StringWriter console = new System.IO.StringWriter();
            System.Console.SetOut(console);
            ui.WinStage();
            UnityHost.Run(3.5f);
            System.Console.SetOut(stdout);
            Assert.Equal(w, GameManager.key_stage);
            // A consumed interstitial is no longer loaded, so that case gives "ad". Capturing
            // stdout around each win tells a rating prompt, seen as "UniRate" in the log, apart
            // from nothing at all.
            shown.Add(!ad.IsLoaded() ? "ad" : console.ToString().Contains("UniRate") ? "rate" : "-");
        }
        Assert.Equal(new[] { "-", "-", "-", "-", "rate", "ad" }, shown);
    }
}
