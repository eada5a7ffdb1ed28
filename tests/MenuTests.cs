/*
 * Walks a first start of the menu: the bags are filled, the login dialog shows, and start goes
 * through the loading scene to the map, whose coin label mirrors totalCoin.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstStartMakesBagsShowsLoginAndStartReachesTheMap()
    {
        Load("Menu");
        Assert.Equal(11, DataController.HeroesBag.Count);
        Assert.Equal(35, DataController.Items.Count);
        Assert.True(Shown("LoginDialog"));
        tk2dSprite label = Find("taptostart").GetComponent<tk2dSprite>();
        var alphas = new System.Collections.Generic.HashSet<float>();
        // Over 30 frames the label's alpha takes only the values 0 and 1, so it blinks rather than
        // fades.
        for (int i = 0; i < 30; i++) { UnityHost.Frame(); alphas.Add(label.color.a); }
        Assert.Equal(new[] { 0f, 1f }, alphas.OrderBy(a => a));

        Tap("Menu", "OnclickStart");
        Assert.Equal("LoadingSelectMap", Scene);
        UnityHost.Run(3f);
        Assert.Equal("SelectMap", Scene);
        Assert.Equal(GameManager.totalCoin.ToString(), Find<SelectMapController>().textMeshCoin.text);
    }
}
