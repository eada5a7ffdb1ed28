/*
 * Checks saving and loading at start-up across simulated restarts, which reset the GameManager
 * statics but keep the save folder. It covers when progress is written, the one-time import of a
 * legacy ES2 file, and the stat reset and item bonuses applied by the loading scene.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
    // A restart: the game's statics back at their defaults, the same save folder, Menu again.
    static void Restart()
    {
        Defaults();
        Load("Menu");
    }

    [Fact]
    public void ProgressIsSavedOnPauseOutsideMenuAndOnQuitAndComesBackAfterARestart()
    {
        Load("Menu");
        GameManager.totalCoin = 300;
        UnityHost.Pause(true);
        Restart();
        // A pause on the Menu scene saved nothing, so after the restart the coins are back at the
        // default 0.
        Assert.Equal(0, GameManager.totalCoin);

        Tap("Menu", "OnclickStart");
        // Start plus three seconds of host time reaches the map, where a pause does save.
        UnityHost.Run(3f);
        GameManager.totalCoin = 400;
        GameManager.levelHero[2] = 5;
        DataController.ItemBags.Add(ItemController.Create(7, 9, 3, 0));
        UnityHost.Pause(true);
        Restart();
        Assert.Equal(400, GameManager.totalCoin);
        Assert.Equal(5, GameManager.levelHero[2]);
        Assert.Equal(3, DataController.ItemBags[0].LevelItem);
        // The restored lists come back at full size, 11 hero bags and 35 items, along with the
        // added bag item.
        Assert.Equal(11, DataController.HeroesBag.Count);
        Assert.Equal(35, DataController.Items.Count);

        GameManager.totalCoin = 500;
        Application.Quit();
        Restart();
        Assert.Equal(500, GameManager.totalCoin);
    }

    [Fact]
    public void AnOldEasySaveValueIsTakenOnceWhereNothingIsSaved()
    {
        Directory.CreateDirectory(UnityHost.DataPath);
        string es2 = Path.Combine(UnityHost.DataPath, "ES2.txt");
        File.WriteAllLines(es2, new[] { "totalCoin=777", "levelHero=[4,2,0,0,0,0,0,0,0,0,0]" });
        File.WriteAllText(Path.Combine(UnityHost.DataPath, "myfileDefenseDota.txt"),
            "ItemBags=[{\"ItemID\":3,\"TypeOfItem\":5,\"LevelItem\":2,\"isUse\":0}]");
        Load("Menu");
        Assert.Equal(777, GameManager.totalCoin);
        Assert.Equal(2, GameManager.levelHero[1]);
        Assert.Equal(5, DataController.ItemBags[0].TypeOfItem);
        // Only keys present in the legacy file are taken, so key_stage keeps its default.
        Assert.Equal(0, GameManager.key_stage);

        File.WriteAllLines(es2, new[] { "totalCoin=1" });
        Restart();
        // A save now exists, so the rewritten legacy value is ignored and the first import stands.
        Assert.Equal(777, GameManager.totalCoin);
    }

    [Fact]
    public void LoadingResetsBattleStatsFillsTheBarAndAddsItemBonusesOnlyBeforeABattle()
    {
        GameManager.Tutorial = 10;
        Load("Menu");
        DataController.ItemBags.Add(ItemController.Create(7, 9, 1, 1));
        DataController.GetListBagByIDHero(0).IDItem1 = 7;
        GameManager.AtkCastle = GameManager.AtkHeroes[0] = 99f;
        Tap("Menu", "OnclickStart");
        Assert.Equal(0f, GameManager.AtkCastle);
        Assert.Equal(0f, GameManager.AtkHeroes[0]);
        UnityHost.Run(1.7f);
        // At 1.7 s the bar's clip x is within 0.01 of 0, and by 2.3 s the map has loaded.
        Assert.InRange(Find<LoadingController>().clipBar.ClipRect.x, -0.01f, 0f);
        UnityHost.Run(0.6f);
        Assert.Equal("SelectMap", Scene);

        GameManager.AtkHeroes[0] = 99f;
        Tap("Stage1", "OnclickMyseft");
        Tap("Battle", "OnclickStart");
        float bonus = ReadDataController.ds.GetEquipmentBaseAtLevel(1).attack * 0.825f;
        Assert.True(bonus > 0f);
        // The 99 set earlier was cleared and replaced by the worn level-1 item's attack times
        // 0.825, on both the castle and hero 0.
        Assert.Equal(bonus, GameManager.AtkCastle);
        Assert.Equal(bonus, GameManager.AtkHeroes[0]);
        UnityHost.Run(2.5f);
        Assert.Equal("GamePlay", Scene);
    }
}
