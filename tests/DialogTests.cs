/*
 * Drives the game through scripted taps on the shared test host and checks two short-lived UI
 * pieces: popups and floating texts. Each test loads scenes and taps named handlers. It then
 * advances host time to watch a notice or a reward label move, change colour and vanish.
 */
using UnityEngine;
using Xunit;

public class DialogTests : GameTest
{
    // Job 23: a message dialog closes on its button; a notice rises, turns red and goes.
    [Fact]
    public void AMessageClosesAndANoticeRisesTurnsRedAndGoes()
    {
        Load("Menu");
        Tap("LoginDialog", "LoginWithGoogle");
        // No save server is started, so the Google sign-in fails and this is the popup text the
        // user sees.
        Assert.Equal("Please check your connection and try again!", Text("message"));
        Tap("MessagePopup", "OnClose");
        Assert.False(Shown("MessagePopup"));

        Map();
        Tap("SelectMap", "OnclickBtnLower", 2);
        GameObject notice = Find("Notice");
        Assert.Equal("Unlock after pass 8 level!", Text("Notice"));
        // From here, at 0.5 s the text is red with its alpha falling, and by 2 s in total it is
        // gone.
        Assert.Equal(1f, notice.transform.position.y, 3);
        UnityHost.Run(0.5f);
        Color c = notice.GetComponent<tk2dTextMesh>().color;
        Assert.True(c.r == 1f && c.g == 0f && c.a < 1f);
        UnityHost.Run(1.5f);
        Assert.False(Shown("Notice"));
    }

    // Job 24: the gift button bobs; a claimed reward rises as a number and goes.
    [Fact]
    public void TheGiftButtonBobsAndAClaimedRewardRisesAsANumberAndGoes()
    {
        GameManager.Tutorial = 10;
        GameManager.key_stage = 10;
        Load("Menu");
        Load("SelectMap", 0f);
        Transform gift = Find("btnGift").transform;
        float y = gift.position.y, top = y;
        // Samples thirty frames and keeps the highest y seen. The bob must peak 0.15 above the
        // start and be back at the start by the last frame.
        for (int i = 0; i < 30; i++) { UnityHost.Frame(); top = System.Math.Max(top, gift.position.y); }
        Assert.Equal(y + 0.15f, top, 2);
        Assert.Equal(y, gift.position.y, 2);

        Tap("SelectMap", "OnclickBtnLower", 6);
        int coins = GameManager.totalCoin;
        Tap("Mission0", "OnclickReceive");
        // The label shows exactly the coins just added, so a claim of 500 would read "+500".
        Assert.Equal("+" + (GameManager.totalCoin - coins), Text("Number"));
        Assert.True(Find("Number").transform.position.y > 0.3f);
        UnityHost.Run(0.5f);
        Assert.False(Shown("Number"));
    }
}
