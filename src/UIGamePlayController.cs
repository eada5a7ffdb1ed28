/*
 * Runs the battle HUD for one stage. Start resets the per-stage GameManager state. The class
 * tracks the MP pool that pays for hero skills, shows the coins collected and reacts to a win or a
 * loss. MP starts full at maxMP; pickups add to it through AddMP, and skills spend it in
 * checkUseSkill. SetClipMP keeps the bar and the cap in step after every change. Enemy spawning
 * starts only through CompleteTotem, either right away or after a totem is chosen and animated.
 * AfterWin and AfterLose wait 3 s, show a result panel, save the game and count the result toward
 * rating prompts and interstitial ads.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class UIGamePlayController : MonoBehaviour
{
    /// <summary>
    /// The cap for countMP; the bar fill is countMP / maxMP.
    /// </summary>
    private int maxMP = 660;
    /// <summary>
    /// Only its parity matters: even means 1x speed, odd means 2x speed.
    /// </summary>
    private int countTimeScale;
    private int crrStage;

    public tk2dSprite spriteTimeScale;

    public tk2dTextMesh textMeshCoinStage;
    public tk2dClippedSprite clipMP;

    private int countMP;

    /// <summary>
    /// Skill cost indexed by hero id (the value stored in allHeroBattle), not by slot. For example,
    /// hero id 3 costs 240 MP.
    /// </summary>
    private int[] MPAllHeroes = new int[] { 180, 220, 180, 240, 200, 180, 280, 280, 200, 160, 160 };

    /// <summary>
    /// Indexed by battle slot 0–3. posYHero gives each slot's local y value, which is also used as
    /// its z.
    /// </summary>
    private GameObject[] heroes = new GameObject[4];

    private float[] posYHero = new float[] {1.55f, 0.6f, -1.2f, -2.3f };

    public GameObject totem;
    public GameObject textMP;
    private GameObject _tutorial;
    public GameObject btnPause;

    public Transform pointMid;
    public Transform pointSkillWin;

    public HeroesCardGamePlay[] heroCards;
    public CastleController castle;
    public SpawnEnemyController spawnEnemy;
    public AudioSource MusicGamePlay;
    /// <summary>
    /// Both are static, so the result count and the auto toggle carry over from one stage to the
    /// next.
    /// </summary>
    public static int countAds;
    public static bool isAuto = true;
    public tk2dSprite spriteAuto;

    void Start()
    {
        GameManager.coinInStage = 0;
        GameManager.diamondInStage = 0;
        // The value 6 matches none of the totem branches in this class. Totem bonuses apply only
        // once something sets idTotem to another value.
        GameManager.idTotem = 6;

        GameManager.AllEnemy.Clear();

        GameManager.isStop = false;

        GameManager.idItemDrop.Clear();

        for(int i =0;i<GameManager.SoulDrop.Length;i++)
        {
            GameManager.SoulDrop[i] = 0;
        }

        // The stage number is saved here before AfterWin increments GameManager.stage, so stars
        // and records apply to the stage that was just played.
        crrStage = GameManager.stage;

        countMP = maxMP;

        SetTimeScale();
        SetTotemWhenStart();
        SetMusicGamePlay();
        MusicGamePlay.Play();


        if(GameManager.Tutorial == 0)
        {
            tutorial1();
        }
        else if(GameManager.Tutorial == 2)
        {
            btnPause.SetActive(false);
        }

        if(!isAuto)
        {
            spriteAuto.SetSprite("AutoOff");
        }
        else
        {
            spriteAuto.SetSprite("AutoOn");
        }

        AdsVideoController.RequestInterstitial();
    }
    public void ChangeAuto()
    {
        if(isAuto)
        {
            isAuto = false;
            spriteAuto.SetSprite("AutoOff");
        }
        else
        {
            isAuto = true;
            spriteAuto.SetSprite("AutoOn");
        }
    }
    void OnEnable()
    {
        // Subscribing and unsubscribing are paired with enable and disable, so the UniRate
        // singleton never keeps a handler for a disabled HUD.
        UniRate.Instance.OnUserAttemptToRate += Instance_OnUserAttemptToRate;
    }

    void OnDisable()
    {
        UniRate.Instance.OnUserAttemptToRate -= Instance_OnUserAttemptToRate;
    }

    void Instance_OnUserAttemptToRate()
    {
        GameManager.rate = 1;
    }
    private void tutorial1()
    {
        btnPause.SetActive(false);
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = (pointMid);
        _tutorial.transform.position = new Vector3(pointSkillWin.position.x, pointSkillWin.position.y, -2);
        _tutorial.GetComponent<TutorialController>().SetArrow(0);
        _tutorial.GetComponent<TutorialController>()._target = this.gameObject;
    }

    private void SetMusicGamePlay()
    {
        if (GameManager.key_sound == 1)
        {
            MusicGamePlay.mute = false;
        }
        else
        {
            MusicGamePlay.mute = true;
        }
    }
    private void SetTotemWhenStart()
    {
        // Stages below 7, stage 120 and dragon mode skip totem selection and start spawning at
        // once. Otherwise the systemStart panel gets a reference back to this object.
        if (crrStage < 7 || crrStage == 120 || GameManager.isDragon == true)
        {
            CompleteTotem();
        }
        else
        {
            GameObject systemStart = Instantiate(Resources.Load("UIGamePlay/systemStart")) as GameObject;
            systemStart.GetComponent<SystemStartController>()._UIGamePlay = this.gameObject;
            systemStart.transform.parent = pointMid;
            systemStart.transform.localPosition = Vector3.zero;
        }
    }

    public void AddMP(int number)
    {

        // Integer percent bonuses. With number 20 and a talent value of 15, the result is 20 +
        // 20*15/100 = 23. Because of integer division, a gain of 5 at 15% stays 5. The totem bonus
        // is added on top of the already boosted number, read at levelTotem[0]-1.
        number += number * GameManager.InfoTalent[14][GameManager.levelTalent[14]] / 100;

        if (GameManager.idTotem == 0)
        {
            number += number * GameManager.InfoTotem[0][GameManager.levelTotem[0]-1] / 100;
        }

        // The floating text shows the boosted amount, not the raw pickup value.
        GameObject _numberText = Instantiate(textMP, clipMP.gameObject.transform.position, Quaternion.identity);
        _numberText.GetComponent<TextMeshController>().numberTextMesh = number;

        countMP += number;
        SetClipMP();
    }

    void SetClipMP()
    {
        if (countMP < maxMP)
        {
            // The rect's x offset is -1 plus the fill fraction. For example, 330 MP gives x =
            // -0.5, which shows half the bar. At or above the cap, countMP is clamped to 660 and
            // the bar shows full.
            clipMP.ClipRect = new Rect(-1f+ (float)countMP / maxMP, 0, 1, 1);
        }
        else
        {
            countMP = maxMP;
            clipMP.ClipRect = new Rect(0, 0, 1, 1);
        }
    }
    public void AfterSelectTotem()
    {
        totem.SetActive(true);
        totem.GetComponent<tk2dSprite>().SetSprite(GameManager.nameSpriteTotem[GameManager.idTotem]);
        totem.transform.DOLocalMove(new Vector3(0.6f, -2.4f, 0), 1).SetEase(Ease.Linear).OnComplete(CompleteTotem);
        totem.GetComponent<tk2dSprite>().DOScale(new Vector3(0.5f, 0.5f, 0.5f), 1).SetEase(Ease.Linear);
        // Two 0.5 s spins match the 1 s move and scale. CompleteTotem, and with it enemy spawning,
        // waits for the move to finish.
        totem.transform.DORotate(new Vector3(0, 360, 0), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(2, LoopType.Restart);

        // Totems 1, 3 and 5 make the castle or heroes recompute their stats at once; other ids
        // need no step here.
        if (GameManager.idTotem == 1)
        {
            SetAttackSpeedTotem();
        }
        else if (GameManager.idTotem == 3)
        {
            SetAttackTotem();
        }
        else if (GameManager.idTotem == 5)
        {
            castle.crossbow.SetCritCrossBowAgain();
        }
    }

    void SetAttackSpeedTotem()
    {
        castle.SetAttackSpeedAgain();
        for (int i = 0; i < GameManager.allHeroBattle.Length; i++)
        {
            // A value of -1 marks an empty slot; heroes[i] exists only for filled slots.
            if (GameManager.allHeroBattle[i] != -1)
            {
                heroes[i].GetComponent<HeroesBattleGameplay>().SetTimeHeroAgain();

            }
        }
    }

    void SetAttackTotem()
    {
        castle.SetAttackAgain();
        for (int i = 0; i < GameManager.allHeroBattle.Length; i++)
        {
            if (GameManager.allHeroBattle[i] != -1)
            {
                heroes[i].GetComponent<HeroesBattleGameplay>().SetDamageHeroAgain();
            }
        }
    }
    void CompleteTotem()
    {
        spawnEnemy.StartSpawnEnemy();
    }

    Tween _tween;

    public void ShowCoinStage(int coin)
    {

        // Completing the previous tween snaps the shown value to its target before a new count-up
        // starts. For example, gaining 10 and then 5 coins counts from 10 up to 15.
        if (_tween != null)
        {
            _tween.Complete();
        }
        GameManager.coinInStage += coin;
        _tween = DOTween.To(() => Size, x => Size = x, GameManager.coinInStage, 0.25f).SetEase(Ease.Linear);

    }

    int _size;

    /// <summary>
    /// DOTween drives this property, and each set rewrites the coin text.
    /// </summary>
    public int Size
    {
        get { return _size; }
        set
        {
            _size = value;
            textMeshCoinStage.text = _size.ToString();
        }
    }


    public void InstanceHeroes(int idHr, int idPos)
    {
        // The prefab is loaded by hero id from the HeroesGamePlay resources folder and parented to
        // the castle at its slot's position.
        heroes[idPos] = Instantiate(Resources.Load("HeroesGamePlay/"+ idHr)) as GameObject;
        heroes[idPos].GetComponent<HeroesBattleGameplay>()._UIGamePlay = this.gameObject;
        heroes[idPos].transform.parent = castle.gameObject.transform;

        heroes[idPos].transform.localPosition = new Vector3(0.7f, posYHero[idPos], posYHero[idPos]);
        heroes[idPos].transform.localScale = Vector3.one;
    }

    void OnclickSkillHeroes(tk2dUIItem uiitem)
    {
        int i = uiitem.gameObject.GetComponent<IndexController>().index;
        checkUseSkill(i);
    }

    public void checkUseSkill(int id)
    {
        // The cost comes from the hero in slot id. On success it spends the MP, refreshes the bar,
        // fires the card and the skill, and removes any tutorial. Otherwise the bar flashes red
        // for 0.25 s.
        if (countMP >= MPAllHeroes[GameManager.allHeroBattle[id]])
        {
            AudioController.Instance.SoundButtonAll();
            countMP -= MPAllHeroes[GameManager.allHeroBattle[id]];
            SetClipMP();

            heroCards[id].OnclickCard();
            heroes[id].GetComponent<HeroesBattleGameplay>().UseSkill();

            if (_tutorial != null)
            {
                Destroy(_tutorial);
            }
        }
        else
        {
            StartCoroutine(ChangeColorClip());
        }
    }



    IEnumerator ChangeColorClip()
    {
        clipMP.color = new Color(1f, 0, 0, 1f);
        yield return new WaitForSeconds(0.25f);
        clipMP.color = new Color(1f, 1f, 1f, 1f);
    }

    void OnclickPause ()
    {
        AudioController.Instance.SoundButtonAll();
        // A time scale of 0 freezes gameplay while the pause panel, which holds a reference back
        // to this object, is open.
        Time.timeScale = 0;
        GameObject system = Instantiate(Resources.Load("UIGamePlay/systemPause")) as GameObject;
        system.GetComponent<SystemPauseController>()._UIGamePlay = this.gameObject;
        system.transform.parent = pointMid;
        system.transform.localPosition = Vector3.zero;
    }

    void OnclickTimeScale ()
    {
        AudioController.Instance.SoundButtonAll();
        countTimeScale++;
        SetTimeScale();
    }
    public void SetTimeScale()
    {
        // SetMusicGamePlay runs again after each speed change.
        if (countTimeScale % 2 == 0)
        {
            spriteTimeScale.SetSprite("X1en");
            Time.timeScale = 1f;
        }
        else
        {
            spriteTimeScale.SetSprite("X2en");
            Time.timeScale = 2f;
        }
        SetMusicGamePlay();
    }

    public void WinStage()
    {
        if (_tutorial != null)
        {
            Destroy(_tutorial);
        }
        StartCoroutine(AfterWin());
    }

    IEnumerator AfterWin()
    {
        GameManager.isStop = true;
        yield return new WaitForSeconds(3f);
        AudioController.Instance.SoundWin();
        bool isFirst = false;
        // isFirst is true when the stage is below 120 and has no stars recorded yet.
        if (crrStage < 120 && GameManager.key_star[crrStage] == 0)
        {
            isFirst = true;
        }
        int star = castle.checkStar();
        GameObject system = Instantiate(Resources.Load("UIGamePlay/systemWin")) as GameObject;
        system.GetComponent<SystemWinController>().curStage = crrStage;
        system.GetComponent<SystemWinController>().stars = star;
        system.GetComponent<SystemWinController>().isFirst = isFirst;
        system.transform.parent = pointMid;
        system.transform.localPosition = Vector3.zero;

        // GameManager.stage never goes above 120.
        if(GameManager.stage < 120)
        {
            GameManager.stage++;
        }
 

        if (GameManager.isDragon == false)
        {

            // The unlock record rises only in normal mode and only for stages below 120. Stars add
            // only the improvement: going from 1 star to 3 adds 2 to totalStars.
            if (GameManager.stage > GameManager.key_stage)
            {
                if(crrStage < 120)
                {
                    GameManager.key_stage = GameManager.stage;
                }
            }


            if (GameManager.key_star[crrStage] < star)
            {
                GameManager.totalStars += star - GameManager.key_star[crrStage];
                GameManager.key_star[crrStage] = star;
            }
        }
        else
        {
            // Dragon mode updates its own unlock record, and only for stages below 100.
            if (GameManager.stage > GameManager.key_stageDragon)
            {
                if (crrStage < 100)
                {
                    GameManager.key_stageDragon = GameManager.stage;
                }
            }
        }
        // A win moves Tutorial from 0 to 1 or from 2 to 3.
        if (GameManager.Tutorial == 0 || GameManager.Tutorial == 2)
        {
            GameManager.Tutorial++;
        }
        SaveGameController.SaveAllGame();
        countAds++;
        // Once key_stage is above 4, every fifth result asks for a rating while rate is 0;
        // otherwise every second result shows an ad. For example, count 10 with rate 0 prompts for
        // a rating and shows no ad.
        if(GameManager.key_stage > 4 && countAds % 5 == 0 && GameManager.rate == 0)
        {
            UniRate.Instance.PromptIfNetworkAvailable();
        }
        else if(GameManager.key_stage > 4 && countAds % 2 == 0)
        {
            ShowAdsInterstitial();
        }
    }

    public void Lose()
    {
        StartCoroutine(AfterLose());
    }

    IEnumerator AfterLose()
    {
        GameManager.isStop = true;
        yield return new WaitForSeconds(3f);
        AudioController.Instance.SoundLose();
        GameObject system = Instantiate(Resources.Load("UIGamePlay/systemLose")) as GameObject;
        system.transform.parent = pointMid;
        system.transform.localPosition = Vector3.zero;
        SaveGameController.SaveAllGame();
        countAds++;
        // A loss only checks the every-second-result ad rule and never asks for a rating.
        if (GameManager.key_stage > 4 && countAds % 2 == 0)
        {
            ShowAdsInterstitial();
        }
    }

    public void InstanceSheep(GameObject enemy, float _maxHP, float _curHpEnemy)
    {
        // Passes the enemy and its health values straight on to the spawner.
        spawnEnemy.ShowSheep(enemy, _maxHP, _curHpEnemy);
    }

    private void ShowAdsInterstitial()
    {
        AdsVideoController.ShowAdsFull();
    }

    public void BuffHPCastle()
    {
        castle.BuffHPCastle();
    }
}
