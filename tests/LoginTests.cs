/*
 * Checks sign-in against the local save server and what gets stored there. Saved reads the
 * server's stored JSON for one user. The tests start or replace that server, sign in by tapping
 * the login dialog, and check the scene reached, the upload and the login flag in PlayerPrefs.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LoginTests : GameTest
{
    static UserSaveData Saved(string user) =>
        JsonUtility.FromJson<UserSaveData>(File.ReadAllText(Path.Combine(GameServer.Folder, user + ".json")));

    [Fact]
    public void SignInCreatesOrRestoresTheUserAndABattleUploadsProgress()
    {
        GameServer.Start();
        UnityHost.PlayerId = "alice";
        Load("Menu");
        GameManager.totalCoin = 4321;
        Tap("LoginDialog", "LoginWithGoogle");
        Assert.Equal("SelectMap", Scene);
        // The new user is created with the local progress of 4321 coins.
        Assert.Equal(4321, Saved("alice").totalCoin);

        // Another device, with nothing saved: Facebook signs the same player in.
        Defaults();
        // Deleting the prefs file leaves this device with no save, so the coins shown must come
        // from the server.
        File.Delete(Path.Combine(UnityHost.DataPath, "PlayerPrefs.json"));
        Load("Menu");
        Tap("LoginDialog", "LoginWithFacebook");
        Assert.Equal("SelectMap", Scene);
        Assert.Equal("4321", Text("coins"));
        Assert.Equal(11, DataController.HeroesBag.Count);

        // Starting a battle (build index 4) uploads the progress of the signed-in user.
        GameManager.key_stage = 10;
        GameManager.totalCoin = 5000;
        Tap("SelectMap", "OnclickGoblinMine");
        UnityHost.Run(2.5f);
        Assert.Equal("GamePlay", Scene);
        // The upload happens as the battle loads and carries the values set just before.
        Assert.Equal(5000, Saved("alice").totalCoin);
        Assert.Equal(10, Saved("alice").key_stage);
    }

    [Fact]
    public void ASaveServerThatFailsShowsAMessageAndClosesTheLoading()
    {
        UnityHost.PlayerId = "alice";
        Load("Menu");
        GameObject loading = Find<LoginDialog>()._loadingDialog;
        Tap("LoginDialog", "LoginWithGoogle");
        Assert.Equal("Please check your connection and try again!", Text("message"));
        // With no server, the loading dialog is hidden again after the failure message.
        Assert.False(Shown(loading));

        // The save is read, but creating the user fails.
        using (Serve(method => method == "GET" ? (200, "0") : (500, "")))
        {
            Tap("LoginDialog", "LoginWithFacebook");
        }
        Assert.Equal(0, PlayerPrefs.GetInt("login"));
        // There are two popups: the earlier one plus a new one for the failed create. The login
        // flag stays 0 and the scene stays on Menu.
        Assert.Equal(2, Object.FindObjectsOfType<MessagePopup>().Length);
        Assert.False(Shown(loading));
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void FailedSignInShowsAMessageAndAGuestUploadsNothing()
    {
        GameServer.Start();
        Load("Menu");
        Tap("LoginDialog", "LoginWithFacebook");
        Assert.Equal("Please login to sync other devices!", Text("message"));
        Assert.Equal("Menu", Scene);

        Tap("LoginDialog", "LoginWithGuest");
        Assert.Equal("SelectMap", Scene);
        Assert.Equal(3, PlayerPrefs.GetInt("login"));
        GameManager.key_stage = 10;
        Tap("SelectMap", "OnclickGoblinMine");
        UnityHost.Run(2.5f);
        Assert.Equal("GamePlay", Scene);
        // The guest run never creates the server folder that uploads are read from.
        Assert.False(Directory.Exists(GameServer.Folder));
    }
}
