/*
 * Signs the player in through the Facebook SDK, through the platform's Social API, or as a guest,
 * and then syncs the whole save with a remote endpoint. A successful sign-in stores the account id
 * in the static _myFile, records the method in the PlayerPrefs key "login" (1 Facebook, 2 Google,
 * 3 guest), and starts GetDataUser. That coroutine either loads the server copy into GameManager
 * and DataController, or, when the server answers "0", serializes the local state into
 * UserSaveData and posts it through CreateUser. Both successful paths end by loading the SelectMap
 * scene.
 */
using UnityEngine;
using Facebook.Unity;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using System.Linq;

public class LoginDialog : MonoBehaviour
{
    /// <summary>
    /// Shown while a server request is running, and hidden again on every network failure so the
    /// player can retry.
    /// </summary>
    public GameObject _loadingDialog;
    /// <summary>
    /// Holds the account id from the latest successful sign-in, and is the userID sent to the
    /// server. Being static, it keeps its value across scene loads.
    /// </summary>
    public static string _myFile = "";
    /// <summary>
    /// Filled only on the Facebook path, built from the same user id.
    /// </summary>
    public static string _avatar="";
	public tk2dTextMesh _googleTitle;
	public tk2dTextMesh _googleDes;
	public tk2dSprite _googleLogo;
	public tk2dSprite _googleBtn;

	/// <summary>
	/// These four fields are overwritten every time the object wakes, so any text or sprite names
	/// set in the inspector are replaced.
	/// </summary>
	public void Awake () {
		_googleTitle.text = "Google";
		_googleDes.text = "Use Google Sign-in to safeguard your progress and to play on multiple devices";
		_googleLogo.SetSprite ("Google_plus2");
		_googleBtn.SetSprite ("loginGG");
	}


    public void LoginWithFacebook()
    {
        // AuthCallback runs whether or not the user accepted; it decides by checking FB.IsLoggedIn
        // and does not read the result argument.
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "email", "user_friends" }, AuthCallback);
    }


    public void LoginWithGoogle()
    {
        // The callback receives only a success flag; on success the platform's local user id
        // becomes the save key.
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                _loadingDialog.SetActive(true);
                _myFile = Social.localUser.id;
                // The "login" value is written before the download starts; only CreateUser's
                // failure branch sets it back to 0.
                PlayerPrefs.SetInt("login", 2);
                DownloadDataFromServer(_myFile);
                Debug.Log(_myFile);
            }
            else
            {
              DialogManager.ShowMessageDialog("Please check your connection and try again!");
            }

        });
    }
    private void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            _loadingDialog.SetActive(true);
            _myFile = AccessToken.CurrentAccessToken.UserId;
            _avatar = "graph.facebook.com/"+_myFile+"/picture?type=normal";
            PlayerPrefs.SetInt("login", 1);
            DownloadDataFromServer(_myFile);
            Debug.Log(_myFile);
        }
        else
        {
            DialogManager.ShowMessageDialog("Please login to sync other devices!");
        }
    }

    /// <summary>
    /// A guest skips the server completely and enters SelectMap with whatever local data
    /// GameManager already holds.
    /// </summary>
    public void LoginWithGuest()
    {
        PlayerPrefs.SetInt("login", 3);
        SceneManager.LoadScene("SelectMap");
    }
    void DownloadDataFromServer(string userID)
    {
        // Starting the coroutine needs this MonoBehaviour, so every sign-in path goes through this
        // wrapper.
        StartCoroutine(GetDataUser(userID));
    }

    public void CloseLoginDialog()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Posts a form holding an empty CreateUserData field, the user id, the JSON snapshot and the
    /// app version. On failure it resets "login" to 0, which makes MenuController show the login
    /// dialog again on the next visit.
    /// </summary>
    IEnumerator CreateUser(string jsonData, string userID, string version)
    {
        WWWForm form = new WWWForm();
        form.AddField("CreateUserData", "");
        form.AddField("userID", userID);
        form.AddField("DataJson", jsonData);
        form.AddField("VersionData", version);
        string URL = "https://saves.example/DefenderHeroes/SaveDataUser.php";
        WWW w = new WWW(URL, form);
        yield return w;
        if (w.error != null)
        {
            PlayerPrefs.SetInt("login", 0);
            _loadingDialog.SetActive(false);
            DialogManager.ShowMessageDialog("Please check your connection and try again!");
        }
        else
        {
            SceneManager.LoadScene("SelectMap");
        }
    }

    IEnumerator GetDataUser(string userID)
    {
        // The id is escaped because it goes into the query string.
        string URL = "https://saves.example/DefenderHeroes/SaveDataUser.php?GetUserData&userID="+WWW.EscapeURL(userID);
        WWW w = new WWW(URL);
        yield return w;
        if (w.error != null)
        {
            Debug.Log("Loi lay diu lieu"+w.error);
            _loadingDialog.SetActive(false);
            DialogManager.ShowMessageDialog("Please check your connection and try again!");
        }
        else if (w.text == "0")
        {
            Debug.Log("Tao user moi" + w.text);
            UserSaveData userData = new UserSaveData();
            userData.Tutorial = GameManager.Tutorial;
            userData.countStart = GameManager.countStart;
            userData.key_sound = GameManager.key_sound;
            userData.key_stage = GameManager.key_stage;
            userData.key_stageDragon = GameManager.key_stageDragon;
            userData.totalCoin = GameManager.totalCoin;
            userData.totalDiamond = GameManager.totalDiamond;
            userData.totalStars = GameManager.totalStars;
            userData.levelCastle = GameManager.levelCastle;
            userData.countListItem = GameManager.countListItem;
            userData._saveDay = GameManager._saveDay;
            userData.countGolbin = GameManager.countGolbin;
            userData.countDragon = GameManager.countResetDragon;
            userData.levelHero = GameManager.levelHero;
            userData.levelStarHero = GameManager.levelStarHero;
            userData.levelTalent = GameManager.levelTalent;
            userData.levelTotem = GameManager.levelTotem;
            userData.soulStone = GameManager.soulStone;
            userData.allHeroBattle = GameManager.allHeroBattle;
            userData.receive = GameManager.receive;
            userData.progressMission = GameManager.progressMission;
            userData.BonusSignIn = GameManager.BonusSignIn;
            userData.MonthCardBonus = GameManager.MonthCardBonus;
            userData.countDayMonthCard = GameManager.countDayMonthCard;
            userData.key_Pack = GameManager.key_Pack;
            userData.key_star = GameManager.key_star;
            // Each element's x, y, z and w values are copied into LevelSkillHero, the serializable
            // form that UserSaveData stores.
            List<LevelSkillHero> _list = new List<LevelSkillHero>();
            for (int i = 0; i < GameManager.levelSkilHero.Length; i++)
            {
                _list.Add(new LevelSkillHero(GameManager.levelSkilHero[i].x, GameManager.levelSkilHero[i].y, GameManager.levelSkilHero[i].z, GameManager.levelSkilHero[i].w));

            }
            userData.levelSkilHero = _list.ToArray();
            // The DataController lists become arrays because the UserSaveData fields are arrays.
            userData.heroesBag = DataController.HeroesBag.ToArray();
            userData.ItemBags = DataController.ItemBags.ToArray();
            userData.Items = DataController.Items.ToArray();
            string json = JsonUtility.ToJson(userData);
            StartCoroutine(CreateUser(json, userID, Application.version));
        }
        else
        {
            Debug.Log("Lay du lieu thanh cong" + w.text);
            // Any other body is parsed as a UserSaveData JSON, and every field overwrites the
            // in-memory state. Note that countDragon is copied into GameManager.countResetDragon.
            UserSaveData userData = JsonUtility.FromJson<UserSaveData>(w.text);
            GameManager.Tutorial = userData.Tutorial;
            GameManager.countStart = userData.countStart;
            GameManager.key_sound = userData.key_sound;
            GameManager.key_stage = userData.key_stage;
            GameManager.key_stageDragon = userData.key_stageDragon;
            GameManager.totalCoin = userData.totalCoin;
            GameManager.totalDiamond = userData.totalDiamond;
            GameManager.totalStars = userData.totalStars;
            GameManager.levelCastle = userData.levelCastle;
            GameManager.countListItem = userData.countListItem;
            GameManager._saveDay = userData._saveDay;
            GameManager.countGolbin = userData.countGolbin;
            GameManager.countResetDragon = userData.countDragon;
            GameManager.levelHero = userData.levelHero;
            GameManager.levelStarHero = userData.levelStarHero;
            GameManager.levelTalent = userData.levelTalent;
            GameManager.levelTotem = userData.levelTotem;
            GameManager.soulStone = userData.soulStone;
            GameManager.allHeroBattle = userData.allHeroBattle;
            GameManager.receive = userData.receive;
            GameManager.progressMission = userData.progressMission;
            GameManager.BonusSignIn = userData.BonusSignIn;
            GameManager.MonthCardBonus = userData.MonthCardBonus;
            GameManager.countDayMonthCard = userData.countDayMonthCard;
            GameManager.key_Pack = userData.key_Pack;
            GameManager.key_star = userData.key_star;
            // The loop length comes from the local array, so exactly that many entries are read
            // from the server copy, and any extra entries are ignored.
            for (int i = 0; i < GameManager.levelSkilHero.Length; i++)
            {
                GameManager.levelSkilHero[i] = userData.levelSkilHero[i].ConvertToVector4();
            }
            // ToList builds new lists that replace DataController's lists.
            DataController.HeroesBag = userData.heroesBag.ToList();
            DataController.ItemBags = userData.ItemBags.ToList();
            DataController.Items = userData.Items.ToList();
            SceneManager.LoadScene("SelectMap");
        }
    }

}

/// <summary>
/// A flat snapshot of the save state. JsonUtility uses these field names as the JSON keys, so
/// renaming a field changes what is written and what is read back.
/// </summary>
[System.Serializable]
public class UserSaveData
{
    public int Tutorial;
    public int countStart;
    public int key_sound;

    public int key_stage;
    public int key_stageDragon;
    public int totalCoin;
    public int totalDiamond;
    public int totalStars;
    public int levelCastle;
    public int countListItem;
    public int _saveDay;
    public int countGolbin;
    public int countDragon;
    public int[] levelHero;
    public int[] levelStarHero;
    public int[] levelTalent;
    public int[] levelTotem;
    public int[] soulStone;
    public int[] allHeroBattle;
    public int[] receive;
    public int[] progressMission;
    public int[] BonusSignIn;
    public int[] MonthCardBonus;
    public int[] countDayMonthCard;
    public int[] key_Pack;
    public int[] key_star;
    public LevelSkillHero[] levelSkilHero;
    public HeroesBag[] heroesBag;
    public ItemController[] ItemBags;
    public ItemController[] Items;

}

/// <summary>
/// A serializable holder for four floats. ConvertToVector4 turns it back into a LevelSkillHeroes
/// built from the same four values.
/// </summary>
[System.Serializable]
public class LevelSkillHero
{
    public float x;
    public float y;
    public float z;
    public float w;

    public LevelSkillHeroes ConvertToVector4()
    {
        return new LevelSkillHeroes(x, y, z, w);
    }

    public LevelSkillHero(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }
}
