using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    // Job 22: a new player taps the arrow wherever it points, and goes home from each won battle.
    [Fact]
    public void ArrowLeadsANewPlayerThroughStepsZeroToSix()
    {
        Load("Menu");
        Tap("Menu", "OnclickStart");
        UnityHost.Run(3f);
        List<string> path = new List<string>();
        while (GameManager.Tutorial < 10 && path.Count < 30)
        {
            GameObject arrow = Find("Tutorial");
            if (arrow != null)
            {
                path.Add(GameManager.Tutorial + " " + arrow.GetComponent<TutorialController>()._target.name.Replace("(Clone)", ""));
                Tap("Tutorial", "OnclickHandtutorial");
            }
            else if (Find("systemWin") != null)
            {
                Assert.Null(Find("btnNext"));
                Tap("systemWin", "OnclickHome");
                UnityHost.Run(3f);
            }
            else UnityHost.Run(1f, 0.1f);
        }
        Assert.Equal(new[] { "0 SelectMap", "0 Battle", "0 Battle", "0 UIGamePlay", "1 SelectMap", "1 Chests",
            "2 BonusChest", "2 Chests", "2 SelectMap", "2 Battle", "2 Battle", "3 SelectMap", "3 Castle", "4 Castle",
            "4 SelectMap", "4 Heroes", "4 InfoHeroes", "5 InfoHeroes", "6 InfoHeroes", "6 Heroes" }, path);
        // Two stages won, and Zeus, from the chest, fought beside Alleria in the second.
        Assert.Equal(2, GameManager.key_stage);
        // The coins of those two stages paid for the castle's and then Alleria's next level.
        Assert.Equal(2, GameManager.levelCastle);
        Assert.Equal(2, GameManager.levelHero[0]);
        Assert.Equal(1, GameManager.levelHero[1]);
        Assert.Equal(new[] { 0, 1, -1, -1 }, GameManager.allHeroBattle);
        Load("SelectMap");
        Assert.Null(Find("Tutorial"));
        Assert.Equal(10, PlayerPrefs.GetInt("Tutorial"));
    }
}
