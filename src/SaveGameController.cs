/*
 * Keeps the game's progress in PlayerPrefs and sends a copy of it to a server. On Awake the object
 * is kept across scene loads, LoadData fills the three DataController lists and LoadGame fills the
 * GameManager statics. Each value is read from PlayerPrefs, copied in from ES2 when PlayerPrefs
 * lacks it, or seeded from the current in-memory value when neither store has it. SaveAllGame
 * writes the same statics back under the same keys, on quit and on pause outside the "Menu" scene.
 * When scene index 4 loads and LoginDialog._myFile is set, UploadData packs the state into
 * UserSaveData JSON and a coroutine posts it as a form.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class SaveGameController : MonoBehaviour
{
    public static SaveGameController instance;
    void Awake()
    {
        // DontDestroyOnLoad keeps this component alive through scene changes, which the pause,
        // quit and level-loaded callbacks below depend on.
        DontDestroyOnLoad(gameObject);
        LoadData();
        LoadGame();
    }
    private static void SaveInt(int value, string key)
    {
        PlayerPrefs.SetInt(key, value);
    }
    /// <summary>
    /// Returns the stored int for key and uses value only as the default. The lookup order is
    /// PlayerPrefs, then ES2, then value, and whichever source wins is first written into
    /// PlayerPrefs, so later calls take the first branch. Example: on a first run with no
    /// "totalCoin" anywhere and GameManager.totalCoin at 100, SaveInt stores 100 and the read below
    /// returns 100.
    /// </summary>
    static int GetInt(int value, string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            if (ES2.Exists(key))
            {
                SaveInt(ES2.Load<int>(key), key);
            }
            else
            {
                SaveInt(value, key);
            }
        }
        // The result is always read back from PlayerPrefs, even right after seeding, so the caller
        // gets what was actually stored.
        return PlayerPrefs.GetInt(key);
    }
    static void SaveVector4(Vector4[] value, string key)
    {
        PlayerPrefsX.SetVector4Array(key, value);
    }
    /// <summary>
    /// Uses the same PlayerPrefs, then ES2, then default lookup as GetInt, for Vector4 arrays
    /// written through PlayerPrefsX.
    /// </summary>
    static Vector4[] GetVector4(Vector4[] value, string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            if (ES2.Exists(key))
            {
                SaveVector4(ES2.LoadArray<Vector4>(key), key);
            }
            else
            {
                SaveVector4(value, key);
            }
        }
        return PlayerPrefsX.GetVector4Array(key);
    }
    static void SaveArrayInt(int[] value, string key)
    {
        PlayerPrefsX.SetIntArray(key, value);
    }
    /// <summary>
    /// Uses the same lookup for int arrays. The passed array is used only when neither store has
    /// the key, so an existing saved array replaces the in-memory one whatever its length.
    /// </summary>
    static int[] GetArrayInt(int[] value, string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            if (ES2.Exists(key))
            {
                SaveArrayInt(ES2.LoadArray<int>(key), key);
            }
            else
            {
                SaveArrayInt(value, key);
            }
        }
        return PlayerPrefsX.GetIntArray(key);
    }

    /// <summary>
    /// Fills DataController.Items, ItemBags and HeroesBag, each by the same three-way choice: the
    /// JSON string in PlayerPrefs, else the tagged entry in the ES2 file, else the current list is
    /// written to PlayerPrefs as JSON and kept in memory.
    /// </summary>
    public void LoadData()
    {
        if (PlayerPrefs.HasKey("Items"))
        {
            DataController.Items = JsonHelper.FromJson<ItemController>(PlayerPrefs.GetString("Items")).ToList();
        }
        //Doc tu file
        else if (ES2.Exists("myfileDefenseDota.txt?tag=Items"))
        {
            // A list taken from ES2 is not copied into PlayerPrefs here. It reaches PlayerPrefs
            // only at the next SaveAllGame.
            DataController.Items = ES2.LoadList<ItemController>("myfileDefenseDota.txt?tag=Items");
        }
        else
        {
            // With no saved data anywhere, the list already held in DataController becomes the
            // stored starting state.
            PlayerPrefs.SetString("Items", JsonHelper.ToJson(DataController.Items.ToArray(), true));
        }

        if (PlayerPrefs.HasKey("ItemBags"))
        {
            DataController.ItemBags = JsonHelper.FromJson<ItemController>(PlayerPrefs.GetString("ItemBags")).ToList();
        }
        //Doc tu file
        else if (ES2.Exists("myfileDefenseDota.txt?tag=ItemBags"))
        {
            DataController.ItemBags = ES2.LoadList<ItemController>("myfileDefenseDota.txt?tag=ItemBags");
        }
        else
        {
            PlayerPrefs.SetString("ItemBags", JsonHelper.ToJson(DataController.ItemBags.ToArray(), true));
        }

        if (PlayerPrefs.HasKey("HeroesBag"))
        {
            DataController.HeroesBag = JsonHelper.FromJson<HeroesBag>(PlayerPrefs.GetString("HeroesBag")).ToList();
        }
        //Doc tu file
        else if (ES2.Exists("myfileDefenseDota.txt?tag=HeroesBag"))
        {
            DataController.HeroesBag = ES2.LoadList<HeroesBag>("myfileDefenseDota.txt?tag=HeroesBag");
        }
        else
        {
            PlayerPrefs.SetString("HeroesBag", JsonHelper.ToJson(DataController.HeroesBag.ToArray(), true));
        }
    }
    /// <summary>
    /// Saves only when the app enters pause (statusPause true), not when it resumes, and never
    /// while the "Menu" scene is active.
    /// </summary>
    void OnApplicationPause(bool statusPause)
    {
        if (statusPause)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Menu")
            {
                SaveAllGame();
            }
        }
    }
    void OnApplicationQuit()
    {
        SaveAllGame();
    }
    /// <summary>
    /// Unity calls this after each scene load with the scene's build index. Only index 4 triggers
    /// an upload, and only when LoginDialog._myFile holds a user id.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (level == 4)
        {
            if (LoginDialog._myFile != "")
            {
                UploadData(LoginDialog._myFile);
            }
        }
    }
    /// <summary>
    /// Writes every GameManager value and the three DataController lists to PlayerPrefs under the
    /// keys LoadGame and LoadData read. The user id is stored as well, so LoadGame can restore it.
    /// </summary>
    public static void SaveAllGame()
    {
        PlayerPrefs.SetString("_myFile", LoginDialog._myFile);
        SaveInt(GameManager.rate, "rate");
        SaveInt(GameManager.Tutorial, "Tutorial");
        SaveInt(GameManager.countStart, "countStart");
        SaveInt(GameManager.key_sound, "key_sound");
        SaveInt(GameManager.key_stage, "key_stage");
        SaveInt(GameManager.key_stageDragon, "key_stageDragon");
        SaveInt(GameManager.totalCoin, "totalCoin");
        SaveInt(GameManager.totalDiamond, "totalDiamond");
        SaveInt(GameManager.totalStars, "totalStars");
        SaveInt(GameManager.levelCastle, "levelCastle");
        SaveInt(GameManager.countListItem, "countListItem");
        SaveInt(GameManager._saveDay, "_saveDay");
        SaveInt(GameManager.countGolbin, "countGolbin");
        SaveInt(GameManager.countResetDragon, "countResetDragon");
        SaveArrayInt(GameManager.levelHero, "levelHero");
        SaveArrayInt(GameManager.levelStarHero, "levelStarHero");
        SaveArrayInt(GameManager.levelTalent, "levelTalent");
        SaveArrayInt(GameManager.levelTotem, "levelTotem");
        SaveArrayInt(GameManager.soulStone, "soulStone");
        SaveArrayInt(GameManager.allHeroBattle, "allHeroBattle");
        SaveArrayInt(GameManager.progressMission, "progressMission");
        SaveArrayInt(GameManager.receive, "receive");
        SaveArrayInt(GameManager.BonusSignIn, "BonusSignIn");
        SaveArrayInt(GameManager.MonthCardBonus, "MonthCardBonus");
        SaveArrayInt(GameManager.countDayMonthCard, "countDayMonthCard");
        SaveArrayInt(GameManager.key_Pack, "key_Pack");
        SaveArrayInt(GameManager.key_star, "key_star");
        // This runs after MonthCardBonus and countDayMonthCard were written above, so it changes
        // only the in-memory arrays. The stored copies take the new values at the next
        // SaveAllGame. countDayMonthCard is indexed with the same i, so it must be at least as
        // long as MonthCardBonus.
        for (int i = 0; i < GameManager.MonthCardBonus.Length; i++)
        {
            // Any nonzero entry of at most 30, negatives included, becomes today's day of the
            // year. Example: on day 45, an entry of 7 becomes 45, while 0 and 120 stay unchanged.
            if (GameManager.MonthCardBonus[i] <= 30 && GameManager.MonthCardBonus[i] != 0)
            {
                GameManager.MonthCardBonus[i] = System.DateTime.Now.DayOfYear;
            }
            if (GameManager.countDayMonthCard[i] <= 30 && GameManager.countDayMonthCard[i] != 0)
            {
                GameManager.countDayMonthCard[i] = System.DateTime.Now.DayOfYear;
            }
        }

        // Skill levels and the three lists are stored as JsonHelper JSON strings, unlike the
        // PlayerPrefsX int arrays above.
        PlayerPrefs.SetString("levelSkilHero", JsonHelper.ToJson(GameManager.levelSkilHero, true));
        PlayerPrefs.SetString("Items", JsonHelper.ToJson(DataController.Items.ToArray(), true));
        PlayerPrefs.SetString("ItemBags", JsonHelper.ToJson(DataController.ItemBags.ToArray(), true));
        PlayerPrefs.SetString("HeroesBag", JsonHelper.ToJson(DataController.HeroesBag.ToArray(), true));
    }
    /// <summary>
    /// Reads each GameManager value through GetInt or GetArrayInt, so every current in-memory value
    /// acts as the default when nothing is saved.
    /// </summary>
    public static void LoadGame()
    {
        // PlayerPrefs.GetString returns an empty string for a missing key, and with that value
        // OnLevelWasLoaded skips the upload.
        LoginDialog._myFile = PlayerPrefs.GetString("_myFile");
        GameManager.rate = GetInt(GameManager.rate, "rate");
        GameManager.Tutorial = GetInt(GameManager.Tutorial, "Tutorial");
        GameManager.countStart = GetInt(GameManager.countStart, "countStart");
        GameManager.key_sound = GetInt(GameManager.key_sound, "key_sound");
        GameManager.key_stage = GetInt(GameManager.key_stage, "key_stage");
        GameManager.key_stageDragon = GetInt(GameManager.key_stageDragon, "key_stageDragon");
        GameManager.totalCoin = GetInt(GameManager.totalCoin, "totalCoin");
        GameManager.totalDiamond = GetInt(GameManager.totalDiamond, "totalDiamond");
        GameManager.totalStars = GetInt(GameManager.totalStars, "totalStars");
        GameManager.levelCastle = GetInt(GameManager.levelCastle, "levelCastle");
        GameManager.countListItem = GetInt(GameManager.countListItem, "countListItem");
        GameManager._saveDay = GetInt(GameManager._saveDay, "_saveDay");
        GameManager.countGolbin = GetInt(GameManager.countGolbin, "countGolbin");
        GameManager.countResetDragon = GetInt(GameManager.countResetDragon, "countResetDragon");
        GameManager.levelHero = GetArrayInt(GameManager.levelHero, "levelHero");
        GameManager.levelStarHero = GetArrayInt(GameManager.levelStarHero, "levelStarHero");
        GameManager.levelTalent = GetArrayInt(GameManager.levelTalent, "levelTalent");
        GameManager.levelTotem = GetArrayInt(GameManager.levelTotem, "levelTotem");
        GameManager.soulStone = GetArrayInt(GameManager.soulStone, "soulStone");
        GameManager.allHeroBattle = GetArrayInt(GameManager.allHeroBattle, "allHeroBattle");
        GameManager.progressMission = GetArrayInt(GameManager.progressMission, "progressMission");
        GameManager.receive = GetArrayInt(GameManager.receive, "receive");
        GameManager.BonusSignIn = GetArrayInt(GameManager.BonusSignIn, "BonusSignIn");
        GameManager.MonthCardBonus = GetArrayInt(GameManager.MonthCardBonus, "MonthCardBonus");
        GameManager.countDayMonthCard = GetArrayInt(GameManager.countDayMonthCard, "countDayMonthCard");
        GameManager.key_Pack = GetArrayInt(GameManager.key_Pack, "key_Pack");
        GameManager.key_star = GetArrayInt(GameManager.key_star, "key_star");
        // Unlike the other values, levelSkilHero has no ES2 fallback and is never seeded. Without
        // the key, the in-memory array stays as it is.
        if (PlayerPrefs.HasKey("levelSkilHero"))
        {
            GameManager.levelSkilHero = JsonHelper.FromJson<LevelSkillHeroes>(PlayerPrefs.GetString("levelSkilHero"));
        }
    }
    /// <summary>
    /// Gathers the current state into one UserSaveData object, serializes it with JsonUtility and
    /// starts the upload coroutine, which receives userId and Application.version.
    /// </summary>
    void UploadData(string userId)
    {
        UserSaveData dataJson = new UserSaveData();
        dataJson.Tutorial = GameManager.Tutorial;
        dataJson.countStart = GameManager.countStart;
        dataJson.key_sound = GameManager.key_sound;
        dataJson.key_stage = GameManager.key_stage;
        dataJson.key_stageDragon = GameManager.key_stageDragon;
        dataJson.totalCoin = GameManager.totalCoin;
        dataJson.totalDiamond = GameManager.totalDiamond;
        dataJson.totalStars = GameManager.totalStars;
        dataJson.levelCastle = GameManager.levelCastle;
        dataJson.countListItem = GameManager.countListItem;
        dataJson._saveDay = GameManager._saveDay;
        dataJson.countGolbin = GameManager.countGolbin;
        // GameManager.countResetDragon goes into the field named countDragon. GameManager.rate is
        // not part of the upload.
        dataJson.countDragon = GameManager.countResetDragon;
        dataJson.levelHero = GameManager.levelHero;
        dataJson.levelStarHero = GameManager.levelStarHero;
        dataJson.levelTalent = GameManager.levelTalent;
        dataJson.levelTotem = GameManager.levelTotem;
        dataJson.soulStone = GameManager.soulStone;
        dataJson.allHeroBattle = GameManager.allHeroBattle;
        dataJson.receive = GameManager.receive;
        dataJson.progressMission = GameManager.progressMission;
        dataJson.BonusSignIn = GameManager.BonusSignIn;
        dataJson.MonthCardBonus = GameManager.MonthCardBonus;
        dataJson.countDayMonthCard = GameManager.countDayMonthCard;
        dataJson.key_Pack = GameManager.key_Pack;
        dataJson.key_star = GameManager.key_star;
        // Copies the x, y, z and w of each levelSkilHero entry into a new LevelSkillHero, so the
        // upload carries LevelSkillHero objects in the same order.
        List<LevelSkillHero> skillHeros = new List<LevelSkillHero>();
        for (int i = 0; i < GameManager.levelSkilHero.Length; i++)
        {
            skillHeros.Add(new LevelSkillHero(GameManager.levelSkilHero[i].x, GameManager.levelSkilHero[i].y, GameManager.levelSkilHero[i].z, GameManager.levelSkilHero[i].w));
        }
        dataJson.levelSkilHero = skillHeros.ToArray();
        dataJson.heroesBag = DataController.HeroesBag.ToArray();
        dataJson.ItemBags = DataController.ItemBags.ToArray();
        dataJson.Items = DataController.Items.ToArray();
        string jsonData = JsonUtility.ToJson(dataJson);

        //データをサーバーに送信して　Coroutineを起動する
        StartCoroutine(UploadDataUser(jsonData,userId, Application.version));
    }

    /// <summary>
    /// Posts the form and waits. Yielding the WWW object resumes the coroutine once the request has
    /// finished. The outcome is only logged, and nothing is retried or written back.
    /// </summary>
    IEnumerator UploadDataUser(string jsonData,string userID, string version)
    {
        //サーバーに送るFormを作る
        WWWForm form = new WWWForm();
        //userIDとjsonを送信する
        form.AddField("SetUserData", "");
        form.AddField("userID", userID);
        form.AddField("DataJson", jsonData);
        form.AddField("VersionData", version);
        //アップロード先
        string URL = "https://savegame.example/DefenderHeroes/SaveDataUser.php";
        //上記のURLとformを使ってセッティング
        WWW w = new WWW(URL, form);
        //サーバーからの通信の応答を待つ
        yield return w;
        //応答がエラーだったら Debug.LogとしてUnity ConsoleにError情報を表示
        if (w.error != null)
        {
            // A failed upload only logs the error, and the PlayerPrefs copy stays as it was.
            Debug.Log(w.error);
        }
        //正常に通信が出来たらUnity Consoleに情報を表示
        else
        {
            Debug.Log("Upload data thanh cong" + w.text + userID);
        }
    }
}
