/*
 * Drives the map-selection screen. On start it resets play state, works out mission progress, sets
 * sound and music, lights the notice dots and picks a tutorial arrow. Once the tutorial is over it
 * also runs a coroutine that reads an online clock to detect a new day and advance the sign-in
 * rewards. Most other panels are prefabs loaded from the SelectMap resource folder and placed
 * under pointMid at its local origin, and some get this object as a back-reference. The state it
 * reads and writes is held in static GameManager fields, and Update redraws the coin, diamond and
 * star counters from them every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class SelectMapController : MonoBehaviour
{
    public tk2dSprite spriteSound;
    public tk2dTextMesh textMeshStars;
    public tk2dTextMesh textMeshCoin;
    public tk2dTextMesh textMeshDiamond;
    public Transform pointMid;
    public Transform stage1;
    public Transform stage2;
    public Transform btnPub;
    public Transform btnCastle;
    public Transform btnHero;
    public AudioSource MusicSelectMap;
    private RewardData _rewardData;
    /// <summary>
    /// Queried by SetRefreshNewDay; the response is parsed as TimeApi JSON and its
    /// time_zone.current_time is read as the current date.
    /// </summary>
    private string OnlineTimeUrl = "https://api.ipstack.com/check?access_key=YOUR_IPSTACK_ACCESS_KEY";
    
    public GameObject Gift;
    public GameObject giftCode;
    public GameObject DragonIsland;
    public GameObject Noti;
    /// <summary>
    /// Arrow object from the most recent tutorialN call; LoadResource and OnclickStage destroy it
    /// when a panel or battle is opened.
    /// </summary>
    private GameObject _tutorial;
    public GameObject pointRedCastle;
    public GameObject pointRedMission;
    /// <summary>
    /// Target count for the mission being checked in SetPointRedMission, taken from _rewardData.
    /// </summary>
    private int allNumber;
    
    /// <summary>
    /// Order matters here. SetProgressMission fills progressMission[0] and [1] before
    /// SetPointRedMission compares them. SetTutorial runs before the Tutorial &gt; 5 test, so a
    /// step of 6 becomes 10 and starts the new-day check on this same visit.
    /// </summary>
    private void Start()
    {
        Time.timeScale = 1f;
        GameManager.isDragon = false;
        GameManager.TutorialNoSave = 0;
        SetSound();
        SetProgressMission();
        

        SetMusicSelectMap();
        MusicSelectMap.Play();
        SetCastlePointRed();
        SetPointRedMission();
        
        // Dragon island is only ever activated here, from key_stage 30 upward, never deactivated.
        if (GameManager.key_stage >= 30)
        {

            DragonIsland.SetActive(true);
        }
        SetTutorial();

        // The gift button shows when either rewarded-video source reports a ready ad; the
        // AdsVideoController one is null-checked before IsLoaded is called.
        if (
            (AdsVideoController.rewardBasedVideo!=null && AdsVideoController.rewardBasedVideo.IsLoaded()) || Advertisement.IsReady("rewardedVideo"))
        {
            Gift.SetActive(true);
        }
        else
        {
            Gift.SetActive(false);
        }
        // Called after the readiness check, so it has no effect on the Gift state set above.
        AdsVideoController.LoadRewardedVideo();

        if (GameManager.Tutorial > 5)
        {
            StartCoroutine(SetRefreshNewDay());
        }
    }
    

    /// <summary>
    /// Unity calls OnEnable before Start, so the game is saved each time this object is enabled,
    /// before Start changes any GameManager fields.
    /// </summary>
    private void OnEnable()
    {
        SaveGameController.SaveAllGame();
    }

    /// <summary>
    /// Polls the request every 0.1 s until it finishes. On a request error or an empty body nothing
    /// below runs, so no day change is recorded on that visit. The device clock stands in only when
    /// a body arrives but its time string fails to parse.
    /// </summary>
    IEnumerator SetRefreshNewDay()
    {
        // Device clock is the fallback, kept when the time can't be parsed.
        DateTime timeNow = DateTime.Now;
        WWW www = new WWW(OnlineTimeUrl);
        while (!www.isDone)
        {
            yield return new WaitForSeconds(0.1f);
        }

        if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
        {
            TimeApi timeApi = JsonUtility.FromJson<TimeApi>(www.text);
            if (DateTime.TryParse(timeApi.time_zone.current_time, out DateTime timeOnline))
            {
                timeNow = timeOnline;
            }
                
            // Any DayOfYear different from the saved one counts as a new day. It zeroes the
            // goblin-mine counter that OnclickGoblinMine checks, then advances BonusSignIn.
            if (timeNow.DayOfYear != GameManager._saveDay)
            {
                GameManager.countGolbin = 0;
                // When the last slot holds 2, the whole row is cleared to 0 so the cycle restarts
                // from the first slot.
                if (GameManager.BonusSignIn[GameManager.BonusSignIn.Length - 1] == 2)
                {
                    for (int i = 0; i < GameManager.BonusSignIn.Length; i++)
                    {
                        GameManager.BonusSignIn[i] = 0;
                    }
                }

                // Walks from the front and skips 2s. The first 0 becomes 1, but a slot already at
                // 1 stops the walk with nothing changed. Example: {2,1,0} stays as it is, while
                // {2,2,0} becomes {2,2,1}.
                for (int i = 0; i < GameManager.BonusSignIn.Length; i++)
                {
                    if (GameManager.BonusSignIn[i] == 0)
                    {
                        GameManager.BonusSignIn[i] = 1;
                        break;
                    }
                    else if (GameManager.BonusSignIn[i] == 1)
                    {
                        break;
                    }
                }

                // Saved only after the update, so a later check on the same day leaves BonusSignIn
                // alone.
                GameManager._saveDay = timeNow.DayOfYear;
                SetShowSignIn();
            }
        }
    }
    /// <summary>
    /// Opens the SignIn panel when any slot is still 0 or 1 and countBonusSignIn is 0. The counter
    /// is raised first, so later calls skip the panel while it stays non-zero.
    /// </summary>
    private void SetShowSignIn()
    {
        bool allReceived = true;
        for (int i = 0; i < GameManager.BonusSignIn.Length; i++)
        {
            if (GameManager.BonusSignIn[i] == 0 || GameManager.BonusSignIn[i] == 1)
            {
                allReceived = false;
                break;
            }
        }

        if (!allReceived && GameManager.countBonusSignIn==0)
        {
            GameManager.countBonusSignIn++;

            LoadResourceSelectMap("SignIn");
        }
    }
    /// <summary>
    /// Opens an app-scheme link, then also a web link when at most one second of level time has
    /// passed between the two reads.
    /// </summary>
    public void OpenGiftCode()
    {
        float  timeStart = Time.timeSinceLevelLoad;
        Application.OpenURL("fb://page/000000000000000");
        if (Time.timeSinceLevelLoad - timeStart <= 1)
        {
            Application.OpenURL("https://www.facebook.com/MirorexGames/");

        }
    }
    /// <summary>
    /// GameManager.rate is set to 1 right after the rating call, with no check on its outcome.
    /// </summary>
    public void RateGame()
    {
        UniRate.Instance.RateIfNetworkAvailable();
        GameManager.rate = 1;
    }
    /// <summary>
    /// Lights the dot when key_stage is above levelCastle - 4 and the castle is below level 100.
    /// Example: with levelCastle 10 it lights from key_stage 7.
    /// </summary>
    public void SetCastlePointRed()
    {
        if (GameManager.key_stage > GameManager.levelCastle - 4 && GameManager.levelCastle < 100)
        {
            pointRedCastle.SetActive(true);
        }
        else
        {
            pointRedCastle.SetActive(false);
        }
    }

    /// <summary>
    /// Checks each mission whose receive count is below 120 against the reward row for its next
    /// level, receive + 1. Index 0 compares stages, 1 stars, 2 orc kills and 3 skills. The first
    /// mission whose target is at or below its progress lights the dot and ends the loop. Example:
    /// if row 3 had starNum 9 and progressMission[1] were 10, receive[1] = 2 would light it.
    /// </summary>
    public void SetPointRedMission()
    {
        bool missionReady = false;
        for (int i = 0; i < GameManager.progressMission.Length; i++)
        {
            if (GameManager.receive[i] < 120)
            {
                _rewardData = ReadDataController.ds.GetRewardAtLevel(GameManager.receive[i] + 1);
                switch (i)
                {

                    case 0:
                        allNumber = _rewardData.tongguan;
                        break;
                    case 1:
                        allNumber = _rewardData.starNum;
                        break;
                    case 2:
                        allNumber = _rewardData.killOrc;
                        break;
                    case 3:
                        allNumber = _rewardData.skillnum;
                        break;
                    default:
                        break;
                }
                if (allNumber <= GameManager.progressMission[i])
                {
                    missionReady = true;
                    break;
                }
            }

          
        }

        if (missionReady)
        {
            pointRedMission.SetActive(true);
        }
        else
        {
            pointRedMission.SetActive(false);
        }
    }

    /// <summary>
    /// Maps Tutorial steps 0 to 5 to an arrow over stage 1, the pub, stage 2, the castle and the
    /// hero button; steps 4 and 5 share the hero arrow. Steps 0 and 2 also set allHeroBattle slots.
    /// Step 6 jumps to 10, and higher values do nothing.
    /// </summary>
    private void SetTutorial()
    {
        if (GameManager.Tutorial == 0)
        {
            GameManager.allHeroBattle[0] = -1;
            tutorial1();
        }

        else if (GameManager.Tutorial == 1)
        {
            tutorial2();
        }
        else if (GameManager.Tutorial == 2)
        {

            GameManager.allHeroBattle[0] = 0;
            GameManager.allHeroBattle[1] = -1;
            tutorial3();
        }

        else if (GameManager.Tutorial == 3)
        {
            tutorial4();
        }
        else if (GameManager.Tutorial == 4 || GameManager.Tutorial == 5)
        {
            tutorial5();
        }
        else if (GameManager.Tutorial == 6)
        {
            GameManager.Tutorial = 10;
        }
    }
    /// <summary>
    /// Each tutorialN spawns the Tutorial prefab under pointMid at its target's x and y with z -2,
    /// sets arrow style 0 or 1, and points the controller back at this object. Only the newest one
    /// is kept in _tutorial.
    /// </summary>
    private void tutorial1()
    {

        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = pointMid;
        _tutorial.transform.position = new Vector3(stage1.position.x, stage1.position.y, -2);
        _tutorial.GetComponent<TutorialController>().SetArrow(0);
        _tutorial.GetComponent<TutorialController>()._target = this.gameObject;
    }

    private void tutorial2()
    {
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = pointMid;
        _tutorial.transform.position = new Vector3(btnPub.position.x, btnPub.position.y, -2);
        _tutorial.GetComponent<TutorialController>().SetArrow(1);
        _tutorial.GetComponent<TutorialController>()._target = this.gameObject;
    }

    public void tutorial3()
    {
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = pointMid;
        _tutorial.transform.position = new Vector3(stage2.position.x, stage2.position.y, -2);
        _tutorial.GetComponent<TutorialController>().SetArrow(0);
        _tutorial.GetComponent<TutorialController>()._target = this.gameObject;
    }

    private void tutorial4()
    {
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = pointMid;
        _tutorial.transform.position = new Vector3(btnCastle.position.x, btnCastle.position.y, -2);
        _tutorial.GetComponent<TutorialController>().SetArrow(1);
        _tutorial.GetComponent<TutorialController>()._target = this.gameObject;
    }

    public void tutorial5()
    {
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = pointMid;
        _tutorial.transform.position = new Vector3(btnHero.position.x, btnHero.position.y, -2);
        _tutorial.GetComponent<TutorialController>().SetArrow(0);
        _tutorial.GetComponent<TutorialController>()._target = this.gameObject;
    }

    /// <summary>
    /// Music plays unmuted only when key_sound is exactly 1; any other value mutes it.
    /// </summary>
    private void SetMusicSelectMap()
    {
        if (GameManager.key_sound == 1)
        {
            MusicSelectMap.mute = false;
        }
        else
        {
            MusicSelectMap.mute = true;
        }
    }

    /// <summary>
    /// progressMission[0] gets key_stage and progressMission[1] the sum of every key_star entry;
    /// indexes 2 and 3 are left unchanged here.
    /// </summary>
    private void SetProgressMission()
    {
        GameManager.progressMission[0] = GameManager.key_stage;
        int result = 0;
        for (int i = 0; i < GameManager.key_star.Length; i++)
        {
            result += GameManager.key_star[i];
        }

        GameManager.progressMission[1] = result;
    }

    /// <summary>
    /// The counters are rewritten and committed every frame, so a change to the totals from any
    /// panel shows up without a callback.
    /// </summary>
    private void Update()
    {
        setTextMeshCoinAndGem();
    }

    private void setTextMeshCoinAndGem()
    {
        textMeshCoin.text = GameManager.totalCoin.ToString();
        textMeshCoin.Commit();
        textMeshDiamond.text = GameManager.totalDiamond.ToString();
        textMeshDiamond.Commit();
        // The star target is three per reached stage, computed before concatenation: key_stage 4
        // shows the total followed by " /15".
        textMeshStars.text = GameManager.totalStars.ToString() + " /" + (GameManager.key_stage + 1) * 3;
        textMeshStars.Commit();
    }

    /// <summary>
    /// Toggles key_sound, turning 0 into 1 and any other value into 0, then refreshes the icon and
    /// the music mute to match.
    /// </summary>
    private void OnclickBtnSound()
    {
        AudioController.Instance.SoundButtonAll();
        if (GameManager.key_sound == 0)
        {
            GameManager.key_sound = 1;
        }
        else
        {
            GameManager.key_sound = 0;
        }

        SetSound();
        SetMusicSelectMap();
    }
    // Ham mo card thang Tu
    private void OnclickMonthCard()
    {
        AudioController.Instance.SoundButtonAll();
        LoadResourceSelectMap("MonthCard");
    }


    /// <summary>
    /// The muted icon shows only when key_sound is 0.
    /// </summary>
    private void SetSound()
    {
        if (GameManager.key_sound == 0)
        {
            spriteSound.SetSprite("soundnot");
        }
        else
        {
            spriteSound.SetSprite("soundopen");
        }
    }

    //ham minh show item trong SelectMap
    private void OnclickBtnLower(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        // The pressed item's index names the SelectMap prefab. Index 2 needs key_stage 8 and index
        // 4 needs key_stage 5; below those, notification 11 or 10 is shown instead.
        int id = uiitem.gameObject.GetComponent<IndexController>().index;
        if (id == 2)
        {
            if (GameManager.key_stage >= 8)
            {
                LoadResource(id);
            }
            else
            {
                ShowNotifice(11);
            }
        }
        else if (id == 4)
        {
            if (GameManager.key_stage >= 5)
            {
                LoadResource(id);
            }
            else
            {
                ShowNotifice(10);
            }
        }

        else
        {
            LoadResource(id);
        }
    }

    /// <summary>
    /// Prefabs 3, 5 and 6 receive this object as _SelectMapCon, and any open tutorial arrow is
    /// removed once a panel is loaded.
    /// </summary>
    public void LoadResource(int id)
    {
        GameObject go = Instantiate(Resources.Load("SelectMap/" + id)) as GameObject;
        go.transform.parent = pointMid;
        go.transform.localPosition = Vector3.zero;
        if (id == 3)
        {
            go.GetComponent<SystemCastleController>()._SelectMapCon = gameObject;
        }
        else if (id == 5)
        {
            go.GetComponent<SystemChestController>()._SelectMapCon = gameObject;
        }
        else if (id == 6)
        {
            go.GetComponent<SystemMissionController>()._SelectMapCon = gameObject;
        }
        if (_tutorial != null)
        {
            Destroy(_tutorial);
        }
    }

    //ham mo shop
    private void OnclickAdd(tk2dUIItem uiitem)
    {
        // The pressed item's index becomes the shop's typeShop, set before the panel is placed
        // under pointMid.
        AudioController.Instance.SoundButtonAll();
        int typeShop = uiitem.gameObject.gameObject.GetComponent<IndexController>().index;
        GameObject go = Instantiate(Resources.Load("SelectMap/Shop")) as GameObject;
        go.GetComponent<SystemShopController>().typeShop = typeShop;
        go.transform.parent = pointMid;
        go.transform.localPosition = Vector3.zero;
    }

    //Ham click dai long
    private void OnclickDragonIsland()
    {
        AudioController.Instance.SoundButtonAll();
        LoadResourceSelectMap("Dragon");
    }

    /// <summary>
    /// Entry needs countGolbin at 0, which SetRefreshNewDay resets on a new day, and key_stage 10
    /// or more. It sets stage 120 and loads the LoadingGamePlay scene. A repeat try shows
    /// notification 13 and a low stage shows 12.
    /// </summary>
    private void OnclickGoblinMine()
    {
        if (GameManager.countGolbin == 0)
        {
            if (GameManager.key_stage >= 10)
            {
                AudioController.Instance.SoundButtonAll();
                GameManager.stage = 120;
                GameManager.countGolbin++;
                SceneManager.LoadScene("LoadingGamePlay");
            }
            else
            {
                ShowNotifice(12);
            }
        }
        else
        {
            ShowNotifice(13);
        }
    }

    private void OnclickGiftVideo()
    {

        // The gift button is hidden before the SystemGift panel opens.
        AudioController.Instance.SoundButtonAll();
        Gift.SetActive(false);
        LoadResourceSelectMap("SystemGift");
    }

    private void OnclickTakeItem()
    {

        GameObject go = Instantiate(Resources.Load("SelectMap/GetItem")) as GameObject;
        go.GetComponent<GetItemController>()._SelectMapCon = this.gameObject;
        go.transform.parent = pointMid;
        go.transform.localPosition = Vector3.zero;
    }
    /// <summary>
    /// The notice spawns at pointMid's x with y 0 and z -4, and its type selects the message.
    /// </summary>
    private void ShowNotifice(int _type)
    {
        Instantiate(Noti, new Vector3(pointMid.position.x, 0, -4), Quaternion.identity).GetComponent<NotificeController>().type = _type;
    }

    /// <summary>
    /// Sets GameManager.stage before loading systemBattle, then removes any tutorial arrow.
    /// </summary>
    public void OnclickStage(int idStg)
    {
        AudioController.Instance.SoundButtonAll();
        GameManager.stage = idStg;
        LoadResourceSelectMap("systemBattle");
        if (_tutorial != null)
        {
            Destroy(_tutorial);
        }
    }

    /// <summary>
    /// Shared loader for named SelectMap prefabs; it sets no back-reference.
    /// </summary>
    private void LoadResourceSelectMap(string name)
    {
        GameObject go = Instantiate(Resources.Load("SelectMap/" + name)) as GameObject;
        go.transform.parent = pointMid;
        go.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Same as LoadResourceSelectMap, but hands this object to the SystemPackController.
    /// </summary>
    private void LoadResourcePack(string name)
    {
        GameObject go = Instantiate(Resources.Load("SelectMap/" + name)) as GameObject;
        go.GetComponent<SystemPackController>()._SelectMapCon = this.gameObject;
        go.transform.parent = pointMid;
        go.transform.localPosition = Vector3.zero;
    }
}
