/*
 * Builds the defeat screen. It places icons for dropped items and then for hero souls under one
 * anchor, applies the gold and diamond bonuses to the saved totals, and shows the stage coin and
 * diamond counts. Replay is hidden on stage 120 or in dragon mode. Both buttons play a click and
 * then load a loading scene after 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SystemLoseController : MonoBehaviour
{
    public Transform pointItem;
    private int diamond;
    public tk2dTextMesh textMeshCoin;
    public tk2dTextMesh textMeshCoinBonus;
    public tk2dTextMesh textMeshDiamond;
    public tk2dTextMesh textMeshDiamondBonus;
    private int coinBonus;
    private int diamonBonus;
    /// <summary>
    /// Bonus percent applied to the coins earned in the stage.
    /// </summary>
    private int percentGold;
    /// <summary>
    /// Number of item icons placed; InstanceSoulHero offsets its icons by this amount.
    /// </summary>
    private int count;

    public GameObject btnReplay;
    void Start()
    {
        if (GameManager.stage == 120 || GameManager.isDragon)
        {
            btnReplay.SetActive(false);
        }
        // Item icons are placed before InstanceSoulHero runs, because that method reads count.
        if (GameManager.idItemDrop.Count > 0)
        {
            InstanceItemDrop();
        }
        SetTextCoinAndDiamond();
        InstanceSoulHero();
    }

    /// <summary>
    /// The soul icon for hero slot i goes at x -2.4 + (count + i) * 0.8 under pointItem; with 2
    /// items and a soul in slot 3, that is -2.4 + 5 * 0.8 = 1.6.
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
                soulHero.transform.localPosition = new Vector3(-2.4f + (count + i) * 0.8f, 0, 0);
            }
        }
    }

    /// <summary>
    /// Icons step 0.8 to the right from x -2.4, and each one increases count.
    /// </summary>
    void InstanceItemDrop()
    {
        for (int i = 0; i < GameManager.idItemDrop.Count; i++)
        {
            ItemController itemPart = DataController.GetInfoItemByType(GameManager.idItemDrop[i]);
            GameObject itemDrop = Instantiate( Resources.Load("ItemDropShow")) as GameObject;
            itemDrop.GetComponent<ItemDrop>().SetInfoItemDropShow(itemPart.TypeOfItem);
            itemDrop.transform.parent = pointItem;
            itemDrop.transform.localPosition = new Vector3(-2.4f + (i) * 0.8f, 0, 0);
            count++;
        }
    }

    /// <summary>
    /// The gold percent is talent 12 at its current level, plus totem 2's entry when totem 2 is
    /// active; totem levels are read with -1, so level 1 uses entry 0. The bonus goes into
    /// totalCoin, while the shown stage coin count stays unchanged.
    /// </summary>
    void SetTextCoinAndDiamond()
    {
        if (GameManager.levelTalent[12] > 0 || GameManager.idTotem == 2)
        {
            textMeshCoinBonus.gameObject.SetActive(true);
            if (GameManager.idTotem == 2)
            {
                percentGold = GameManager.InfoTalent[12][GameManager.levelTalent[12]] + GameManager.InfoTotem[2][GameManager.levelTotem[2]-1];
            }
            else
            {
                percentGold = GameManager.InfoTalent[12][GameManager.levelTalent[12]];
            }
            // Integer math truncates. 250 coins at 15% gives 37.
            coinBonus = GameManager.coinInStage * percentGold / 100;
            GameManager.totalCoin += coinBonus;
            textMeshCoinBonus.text = "(+" + coinBonus.ToString() + ")";
            textMeshCoinBonus.Commit();
        }
        //diamond
        diamond = GameManager.diamondInStage;
        // The diamond bonus is the talent 15 percent of diamondInStage, also truncated, and it is
        // credited to totalDiamond.
        if (GameManager.levelTalent[15] > 0)
        {
            textMeshDiamondBonus.gameObject.SetActive(true);
            diamonBonus = diamond * GameManager.InfoTalent[15][GameManager.levelTalent[15]] / 100;
            textMeshDiamondBonus.text = "(+" + diamonBonus.ToString() + ")";
            textMeshDiamondBonus.Commit();
            GameManager.totalDiamond += diamonBonus;
        }
        textMeshCoin.text = GameManager.coinInStage.ToString();
        textMeshCoin.Commit();
        textMeshDiamond.text = diamond.ToString();
        textMeshDiamond.Commit();

    }

    /// <summary>
    /// Home loads LoadingSelectMap; Replay loads LoadingGamePlay with GameManager.stage left as it
    /// is.
    /// </summary>
    private void OnclickHome()
    {
        AudioController.Instance.SoundButtonAll();
		StartCoroutine (LoadScene1());
    }

    private void OnclickReplay()
    {
        AudioController.Instance.SoundButtonAll();
        StartCoroutine(LoadScene0());

    }

	IEnumerator LoadScene0(){
		yield return new WaitForSeconds (0.2f);
		SceneManager.LoadScene ("LoadingGamePlay");
	}

	IEnumerator LoadScene1(){
		yield return new WaitForSeconds( 0.2f);
		SceneManager.LoadScene ("LoadingSelectMap");
	}
}
