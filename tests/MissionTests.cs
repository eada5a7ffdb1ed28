/*
 * Checks the bonus mission rows opened by the map's lower button at index 6. Each row is found by
 * its GameObject name, Mission0 to Mission3, and counts as claimable when the collider on its
 * receive button is enabled. Tests seed GameManager's star, progress and claim arrays before Map
 * builds the map, so the rows and the red badge read that state. A claim pays coins or diamonds,
 * counts up GameManager.receive and raises that row's target, and claims stop at 120.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
    static BonusMissionController Row(int type) => Find("Mission" + type).GetComponent<BonusMissionController>();

    static bool Open(int type) => Row(type).buttonReceive.GetComponent<BoxCollider>().enabled;

    [Fact]
    public void MissionsPayTheirRewardsAndMoveToTheNextTarget()
    {
        GameManager.key_star[0] = 3;
        GameManager.key_star[1] = 2;
        GameManager.progressMission[2] = 30;
        GameManager.progressMission[3] = 5;
        Map(2);
        Assert.True(Shown("redMission"));
        Tap("SelectMap", "OnclickBtnLower", 6);
        BonusMissionController m = Row(0);
        Assert.Equal("Passed 1 stage", m.texhMeshnameMission.text);
        // Two stages carry stars in key_star, so progress is 2 against a first target of 1.
        Assert.Equal("Progress : 2 / 1", m.textMeshProgress.text);
        Assert.Equal("X 100", m.texhMeshCoin.text);
        Assert.True(Open(0));

        Tap("Mission0", "OnclickReceive");
        Assert.Equal(100, GameManager.totalCoin);
        Assert.Equal("Passed 2 stage", m.texhMeshnameMission.text);
        Assert.Equal("X 200", m.texhMeshCoin.text);
        Assert.True(Open(0));
        Tap("Mission0", "OnclickReceive");
        Assert.Equal(300, GameManager.totalCoin);
        // After 100 + 200 = 300 coins the target is 3 stages; with only 2 passed the button
        // closes.
        Assert.Equal("Progress : 2 / 3", m.textMeshProgress.text);
        Assert.False(Open(0));

        Assert.Equal("Use skill 5 times", Row(3).texhMeshnameMission.text);
        Tap("Mission3", "OnclickReceive");
        Assert.Equal(5, GameManager.totalDiamond);
        Assert.False(Open(3));
        Tap("Mission1", "OnclickReceive");
        Assert.True(Shown("redMission"));
        Tap("Mission2", "OnclickReceive");
        Assert.Equal(500, GameManager.totalCoin);
        // Mission0 was claimed twice and the others once, and Mission2 brought the coins from 300
        // to 500; with nothing left to claim the badge hides.
        Assert.Equal(new[] { 2, 1, 1, 1 }, GameManager.receive);
        Assert.False(Shown("redMission"));
    }

    [Fact]
    public void AClaimBeforeItsTargetIsRefused()
    {
        GameManager.progressMission[3] = 2;
        Map(2);
        Tap("SelectMap", "OnclickBtnLower", 6);
        // Console output is captured to check the refusal line written by Program.Tap, and
        // restored before the assertions run.
        TextWriter stdout = System.Console.Out;
        StringWriter console = new StringWriter();
        System.Console.SetOut(console);
        Assert.False(Program.Tap("Mission3", "OnclickReceive", 0));
        System.Console.SetOut(stdout);
        Assert.Contains("refused: Mission3 OnclickReceive", console.ToString());
        // With progress 2 against a target of 5, the diamonds, the claim count and the row text
        // stay unchanged.
        Assert.Equal(0, GameManager.totalDiamond);
        Assert.Equal(0, GameManager.receive[3]);
        Assert.Equal("Progress : 2 / 5", Row(3).textMeshProgress.text);
    }

    [Fact]
    public void MissionsStopAtOneHundredTwentyClaims()
    {
        // At 120 claims mission0 shows Max, a 120 / 120 progress line and a closed button.
        GameManager.receive[0] = 120;
        GameManager.progressMission[2] = 24;
        Map(119);
        Assert.False(Shown("redMission"));
        Tap("SelectMap", "OnclickBtnLower", 6);
        Assert.Equal("Max", Row(0).textMeshReceive.text);
        Assert.Equal("Progress : 120 / 120", Row(0).textMeshProgress.text);
        Assert.False(Open(0));

        // Raising progressMission[2] from 24 to 25 brings the badge back even though mission0
        // stays capped.
        GameManager.progressMission[2] = 25;
        Map(119);
        Assert.True(Shown("redMission"));
    }
}
