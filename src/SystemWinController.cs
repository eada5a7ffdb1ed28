/*
 * Builds the victory screen. It hides navigation buttons by tutorial progress and stage, applies
 * the gold and diamond bonuses plus a first-clear diamond reward, and lights stars one by one. It
 * lays out item and soul icons and offers a rewarded video that doubles the stage gold. The video
 * reward arrives through the "WatchAds" event, which is subscribed in Start and dropped in
 * OnDestroy. The navigation buttons set GameManager.stage and then load a scene after 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using DG.Tweening;
using DG.Tweening.Core;

public class SystemWinController : MonoBehaviour {
	public int curStage;
	public int stars;
	public GameObject[] StarsLight;
	public GameObject btnNext;
    public GameObject btnReplay;
	private int diamond;
	public Transform pointItem;
	public tk2dTextMesh textMeshCoin;
    public tk2dTextMesh textMeshCoinBonus;
    public tk2dTextMesh textMeshDiamond;
    public tk2dTextMesh textMeshDiamondBonus;
	/// <summary>
	/// When set, first-clear diamonds are added before the talent bonus is computed.
	/// </summary>
	public bool isFirst;
    private int coinBonus;
    private int diamonBonus;
    private int percentGold;
    private int count;
    public GameObject btnWatchDouble;
    

    /// <summary>
    /// Tutorial below 4 hides both navigation buttons, stage 120 or dragon mode hides Replay, and
    /// stage 119 and above hides Next.
    /// </summary>
    void Start () {
        if (GameManager.Tutorial < 4)
        {
            btnNext.SetActive(false);
            btnReplay.SetActive(false);
        }
        if (curStage == 120 || GameManager.isDragon)
        {
            btnReplay.SetActive(false);
        }
        if (curStage >= 119)
        {
            btnNext.SetActive(false);
        }
		SetTextCoinAndDiamond ();
		StartCoroutine (ShowStar ());
        if (GameManager.idItemDrop.Count > 0)
        {
            InstanceItemDrop();
        }
        InstanceSoulHero();
		// && binds tighter than ||, so the button shows if the first provider's video exists and
		// is loaded, or if the Unity Ads "rewardedVideo" placement is ready. Otherwise it is
		// hidden and a load is requested.
		if (AdsVideoController.rewardBasedVideo != null && AdsVideoController.rewardBasedVideo.IsLoaded() || Advertisement.IsReady("rewardedVideo"))
        {
            btnWatchDouble.SetActive(true);
        }
        else
        {
            btnWatchDouble.SetActive(false);
            AdsVideoController.LoadRewardedVideo();
        }

        // Removing first keeps DoubleGold subscribed only once to "WatchAds".
        EventManager.RemoveListener("WatchAds", DoubleGold);
        EventManager.RegisterListener("WatchAds", DoubleGold);
	}

    // A destroyed screen's listener would credit the gold again on the next screen's video.
    void OnDestroy()
    {
        EventManager.RemoveListener("WatchAds", DoubleGold);
    }

    /// <summary>
    /// Souls advance count once per icon, so they pack right after the item icons; with 2 items and
    /// souls in slots 1 and 4, they land at x -0.8 and 0.
    /// </summary>
    void InstanceSoulHero()
    {
        for (int i = 0; i < GameManager.SoulDrop.Length; i++)
        {
            
            if (GameManager.SoulDrop[i] > 0)
            {
                GameObject soulHero = Instantiate(Resources.Load("SoulHeroDropShow")) as GameObject;
                soulHero.GetComponent<SoulHeroDrop>().SetShow(i, GameManager.SoulDrop[i]);
                soulHero.transform.parent = pointItem;
                soulHero.transform.localPosition = new Vector3(-2.4f + (count) * 0.8f, 0, 0);
                count++;
            }
        }
    }

    /// <summary>
    /// Runs before InstanceSoulHero so that count already holds the number of item icons.
    /// </summary>
    void InstanceItemDrop()
    {
        for (int i = 0; i < GameManager.idItemDrop.Count; i++)
        {
            ItemController itemPart = DataController.GetInfoItemByType(GameManager.idItemDrop[i]);
            GameObject itemDrop = Instantiate(Resources.Load("ItemDropShow")) as GameObject;
            itemDrop.GetComponent<ItemDrop>().SetInfoItemDropShow(itemPart.TypeOfItem);
            itemDrop.transform.parent = pointItem;
            itemDrop.transform.localPosition = new Vector3(-2.4f + (i) * 0.8f, 0, 0);
            count++;
        }
    }

	private void SetTextCoinAndDiamond(){
        if (GameManager.levelTalent[12] > 0 || GameManager.idTotem == 2)
        {
            textMeshCoinBonus.gameObject.SetActive(true);
            if (GameManager.idTotem == 2)
            {
                percentGold = GameManager.InfoTalent[12][GameManager.levelTalent[12]] + GameManager.InfoTotem[2][GameManager.levelTotem[2] - 1];
            }
            else
            {
                percentGold = GameManager.InfoTalent[12][GameManager.levelTalent[12]];
            }
            coinBonus = GameManager.coinInStage * percentGold / 100;
            GameManager.totalCoin += coinBonus;
            textMeshCoinBonus.text = "(+" + coinBonus.ToString() + ")";
            textMeshCoinBonus.Commit();
        }
        //diamond
        diamond = GameManager.diamondInStage;
        if (isFirst)
        {
			// Integer division rounds the stage down to tens, so stage 47 gives 20 + 40 = 60. The
			// amount is added both to totalDiamond and to the shown count, and the talent 15 bonus
			// is then taken on that sum.
			int firstClearDiamonds = 20 + curStage/10 *10;
            GameManager.totalDiamond += firstClearDiamonds;
			diamond+= firstClearDiamonds;
        }
        if (GameManager.levelTalent[15] > 0)
        {
            textMeshDiamondBonus.gameObject.SetActive(true);
            diamonBonus = diamond * GameManager.InfoTalent[15][GameManager.levelTalent[15]] / 100;
            textMeshDiamondBonus.text = "(+" + diamonBonus.ToString() + ")";
            textMeshDiamondBonus.Commit();
            GameManager.totalDiamond += diamonBonus;
        }
        textMeshCoin.text = GameManager.coinInStage.ToString();
        textMeshDiamond.text = diamond.ToString();
        textMeshDiamond.Commit();
	}

	/// <summary>
	/// Stars light one at a time, 0.2 s apart, each scaling to 1 with an overshoot; stars must not
	/// exceed the length of StarsLight.
	/// </summary>
	private IEnumerator ShowStar(){
		for (int i = 0; i < stars; i++) {
            yield return new WaitForSeconds(0.2f);
            StarsLight[i].transform.DOScale(1, 0.5f).SetEase(Ease.OutBack);
        }
	}

    /// <summary>
    /// The button is hidden right away, and the reward comes back later through the "WatchAds"
    /// event.
    /// </summary>
    private void OnClickDoubleGold()
    {
        btnWatchDouble.SetActive(false);
        
        AdsVideoController.ShowVideoRewardDouble();
    }

	/// <summary>
	/// Credits coinInStage into totalCoin a second time, which doubles the stage gold. It then
	/// tweens Size from its current value to twice the stage coins over 3 s; with 150 coins the
	/// total gains 150 and the counter runs to 300.
	/// </summary>
	public void DoubleGold()
	{
		GameManager.totalCoin += GameManager.coinInStage;
		int _newScore =GameManager.coinInStage * 2;
        textMeshCoin.text = _newScore.ToString();
		DOTween.To (()=> Size, x=> Size = x, _newScore, 3).SetEase (Ease.Linear);
	}

	/// <summary>
	/// Same crediting and tween as the public overload, reached through the "WatchAds" listener.
	/// </summary>
	private void DoubleGold(EventParam param)
	{
		GameManager.totalCoin += GameManager.coinInStage;
		int _newScore = GameManager.coinInStage * 2;
		textMeshCoin.text = _newScore.ToString();
		DOTween.To (()=> Size, x=> Size = x, _newScore, 3).SetEase (Ease.Linear);
	}

	int _size;
	/// <summary>
	/// Backs the coin tween; each value set by DOTween rewrites the coin text.
	/// </summary>
	public int Size
	{
		get{ return _size;}
		set{
			_size = value;
			textMeshCoin.text = _size.ToString ();
		}
	}
	private void OnclickHome()
    {
        AudioController.Instance.SoundButtonAll();
        
		StartCoroutine (loadSceneHome());
    }

    private void OnclickReplay()
    {
        AudioController.Instance.SoundButtonAll();
        StartCoroutine(loadSceneGameReplay());
    }

    private void OnclickNext()
    {
        AudioController.Instance.SoundButtonAll();
        StartCoroutine(loadSceneGamePlayNext());
    }

	IEnumerator loadSceneHome(){
		yield return new WaitForSeconds (0.2f);
		SceneManager.LoadScene ("LoadingSelectMap");
	}

    IEnumerator loadSceneGameReplay()
    {
        yield return new WaitForSeconds(0.2f);
        // Replay reloads curStage, while Next sets curStage + 1 before loading the same scene.
        GameManager.stage = curStage;
        SceneManager.LoadScene("LoadingGamePlay");
    }

	IEnumerator loadSceneGamePlayNext()
    {
		yield return new WaitForSeconds (0.2f);
        GameManager.stage = curStage + 1;
        SceneManager.LoadScene("LoadingGamePlay");

    }

}
