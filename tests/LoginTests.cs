using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Tests that reach the server stand-in: it runs on a free loopback port for the test's length.
public abstract class OnlineTest : GameTest, IDisposable
{
    readonly string oldBase = UnityHost.ServerBase;

    protected OnlineTest()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        UnityHost.ServerBase = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        GameServer.Start();
    }

    public new void Dispose()
    {
        GameServer.Stop();
        UnityHost.ServerBase = oldBase;
        base.Dispose();
    }

    protected static UserSaveData Saved(string user) =>
        JsonUtility.FromJson<UserSaveData>(File.ReadAllText(Path.Combine(GameServer.Folder, user + ".json")));
}

public class LoginTests : OnlineTest
{
    [Fact]
    public void SignInCreatesOrRestoresTheUserAndABattleUploadsProgress()
    {
        UnityHost.PlayerId = "alice";
        Load("Menu");
        GameManager.totalCoin = 4321;
        Tap("LoginDialog", "LoginWithGoogle");
        Assert.Equal("SelectMap", SceneManager.GetActiveScene().name);
        Assert.Equal(4321, Saved("alice").totalCoin);

        // Another device, with nothing saved: Facebook signs the same player in.
        PlayerPrefs.DeleteAll();
        GameManager.totalCoin = 0;
        DataController.HeroesBag.Clear();
        Load("Menu");
        Tap("LoginDialog", "LoginWithFacebook");
        Assert.Equal("SelectMap", SceneManager.GetActiveScene().name);
        Assert.Equal("4321", Text("coins"));
        Assert.Equal(11, DataController.HeroesBag.Count);

        // Starting a battle (build index 4) uploads the progress of the signed-in user.
        GameManager.key_stage = 10;
        GameManager.totalCoin = 5000;
        Tap("SelectMap", "OnclickGoblinMine");
        UnityHost.Run(2.5f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Assert.Equal(5000, Saved("alice").totalCoin);
        Assert.Equal(10, Saved("alice").key_stage);
    }

    [Fact]
    public void FailedSignInShowsAMessageAndGuestGoesToTheMap()
    {
        Load("Menu");
        Tap("LoginDialog", "LoginWithGoogle");
        Assert.Equal("Please check your connection and try again!", Text("message"));
        Tap("MessagePopup", "OnClose");
        Assert.Null(Find("MessagePopup"));
        Tap("LoginDialog", "LoginWithFacebook");
        Assert.Equal("Please login to sync other devices!", Text("message"));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.False(Directory.Exists(GameServer.Folder));

        Tap("LoginDialog", "LoginWithGuest");
        Assert.Equal("SelectMap", SceneManager.GetActiveScene().name);
        Assert.Equal(3, PlayerPrefs.GetInt("login"));
        // A guest's battle uploads nothing.
        GameManager.key_stage = 10;
        Tap("SelectMap", "OnclickGoblinMine");
        UnityHost.Run(2.5f);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Assert.False(Directory.Exists(GameServer.Folder));
    }
}
