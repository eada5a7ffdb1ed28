using System.Collections.Generic;
using GoogleMobileAds.Api;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void GiftVideoGrants35DiamondsOrTwoSoulStones()
    {
        Load("Menu");
        GameManager.Tutorial = 10;
        GameManager.levelHero[4] = 1;
        Load("SelectMap");
        var seen = new HashSet<bool>();
        for (int i = 0; i < 10 && seen.Count < 2; i++)
        {
            Tap("SelectMap", "OnclickGiftVideo");
            SystemGiftController gift = Find<SystemGiftController>();
            bool diamond = gift.bonusDiamond.activeSelf;
            int d = GameManager.totalDiamond, h = SystemGiftController.typeSoul, s = GameManager.soulStone[h];
            Assert.Contains(h, new[] { 0, 4 });
            Tap("GiftVideo", "OnclickWatch");
            UnityEngine.UnityHost.Run(1f);
            Assert.Equal(diamond ? d + 35 : d, GameManager.totalDiamond);
            Assert.Equal(diamond ? s : s + 2, GameManager.soulStone[h]);
            Assert.Equal("The Gift has been received successfully!", Text("message"));
            seen.Add(diamond);
        }
        Assert.Equal(2, seen.Count);
        Assert.False(Find<SelectMapController>().Gift.activeSelf);
    }

    static UIGamePlayController Battle()
    {
        Load("Menu");
        GameManager.Tutorial = 10;
        Load("GamePlay");
        return Find<UIGamePlayController>();
    }

    [Fact]
    public void AWinsVideoDoublesTheStagesCoins()
    {
        UIGamePlayController ui = Battle();
        GameManager.coinInStage = 120;
        ui.WinStage();
        UnityEngine.UnityHost.Run(3.5f);
        Assert.Equal("120", Text("coin"));
        int coins = GameManager.totalCoin;
        Tap("systemWin", "OnClickDoubleGold");
        Assert.Equal(coins + 120, GameManager.totalCoin);
        Assert.False(Find("systemWin").GetComponent<SystemWinController>().btnWatchDouble.activeSelf);
        UnityEngine.UnityHost.Run(3f);
        Assert.Equal("240", Text("coin"));
    }

    [Fact]
    public void InterstitialShowsAfterEverySecondWinFromStage5UnlessTheRatingPromptDoes()
    {
        UIGamePlayController ui = Battle();
        var shown = new List<string>();
        for (int w = 1; w <= 6; w++)
        {
            InterstitialAd ad = AdsVideoController.interstitial;
            int prompts = UniRate.Instance.promptCount;
            ui.WinStage();
            UnityEngine.UnityHost.Run(3.5f);
            Assert.Equal(w, GameManager.key_stage);
            shown.Add(!ad.IsLoaded() ? "ad" : UniRate.Instance.promptCount > prompts ? "rate" : "-");
        }
        Assert.Equal(new[] { "-", "-", "-", "-", "rate", "ad" }, shown);
    }
}
