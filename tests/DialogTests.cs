using UnityEngine;
using Xunit;

public class DialogTests : GameTest
{
    [Fact]
    public void AGatedPanelShowsANoticeThatRisesTurnsRedAndGoes()
    {
        Load("Menu");
        Load("SelectMap");
        Tap("SelectMap", "OnclickBtnLower", 2);
        Assert.Null(Find("Totems"));
        GameObject notice = Find("Notice");
        Assert.Equal("Unlock after pass 8 level!", Text("Notice"));
        Assert.Equal(1f, notice.transform.position.y, 3);
        UnityHost.Run(0.5f);
        Color c = notice.GetComponent<tk2dTextMesh>().color;
        Assert.True(c.r == 1f && c.g == 0f && c.a < 1f);
        UnityHost.Run(1.5f);
        Assert.Null(Find("Notice"));
    }

    [Fact]
    public void TheGiftButtonBobsAndAClaimedRewardRisesAsANumberAndGoes()
    {
        GameManager.key_stage = 10;
        Load("Menu");
        Load("SelectMap", 0f);
        Transform gift = Find("btnGift").transform;
        float y = gift.position.y, top = y;
        for (int i = 0; i < 30; i++) { UnityHost.Frame(); top = System.Math.Max(top, gift.position.y); }
        Assert.Equal(y + 0.15f, top, 2);
        Assert.Equal(y, gift.position.y, 2);

        Tap("SelectMap", "OnclickBtnLower", 6);
        int coins = GameManager.totalCoin;
        Tap("Mission0", "OnclickReceive");
        Assert.Equal("+" + (GameManager.totalCoin - coins), Text("Number"));
        Assert.True(Find("Number").transform.position.y > 0.3f);
        UnityHost.Run(0.5f);
        Assert.Null(Find("Number"));
    }

    [Fact]
    public void EachRotateModeSpinsOrFadesItsOwnWay()
    {
        RotateController[] r = new RotateController[3];
        int[] modes = { 0, 2, 3 };
        for (int i = 0; i < 3; i++)
        {
            GameObject go = new GameObject("fx");
            go.AddComponent<tk2dSprite>();
            r[i] = go.AddComponent<RotateController>();
            r[i].typeMove = modes[i];
        }
        UnityHost.Frame();
        UnityHost.Frame();
        Assert.InRange(r[0].transform.eulerAngles.z, 180f, 359f);
        Assert.True(r[1].GetComponent<tk2dSprite>().color.a < 1f);
        Assert.InRange(r[2].transform.eulerAngles.z, 1f, 180f);
    }
}
