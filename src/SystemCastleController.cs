/*
 * Shows the castle upgrade board. It displays current attack, defense and max HP for
 * GameManager.levelCastle, the gain to the next level, and that level's gold price, all read from
 * ReadDataController.ds. An upgrade needs a level below 100 and below key_stage + 4. It spends
 * totalCoin, raises the level, redraws, and asks the select-map controller to refresh its castle
 * marker. Tutorial step 3 points at the upgrade button after the board scales in. In step 4,
 * upgrading moves the pointer to the close button, and closing hands off to the select-map
 * controller's next step.
 */
using UnityEngine;
using DG.Tweening;
public class SystemCastleController : MonoBehaviour {
    public GameObject board, _SelectMapCon, Next;
    public BoxCollider btnclose;
    public tk2dTextMesh textMeshLevelCastle;
    public tk2dTextMesh[] textMeshInfoCastle, textMeshIncrease;
    public tk2dTextMesh textMeshPrice;

    public Transform PosEff, btnUpgrade;
	/// <summary>
	/// Stats for the current level and the next. At level 100 both come from level 100, so every
	/// shown gain is +0.
	/// </summary>
	private TownGrade InfoCastleNow,InfoCastleAfter;
	/// <summary>
	/// Set by SetCastle only below level 100. At the cap the upgrade check stops it from being
	/// read.
	/// </summary>
	private int price;
    private GameObject _tutorial;

    public GameObject Noti;
    void Start()
    {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(tutorial1);
        SetCastle();
    }
    private void tutorial1()
    {
        if(GameManager.Tutorial == 3)
        {
            _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
            _tutorial.transform.parent = transform;
            _tutorial.transform.position = new Vector3(btnUpgrade.position.x, btnUpgrade.position.y, -2f);
            _tutorial.GetComponent<TutorialController>().SetArrow(0);
            _tutorial.GetComponent<TutorialController>()._target = gameObject;
        }
    }
    public void SetCastle()
    {
		InfoCastleNow = ReadDataController.ds.GetTownGradeAtLevel(GameManager.levelCastle);

		// Example: at level 7 the price is level 8's gold, and each gain is the level 8 stat minus
		// the level 7 stat.
		if (GameManager.levelCastle < 100) { 
			InfoCastleAfter = ReadDataController.ds.GetTownGradeAtLevel(GameManager.levelCastle + 1);
			price = InfoCastleAfter.gold;
			textMeshPrice.text = price.ToString ();
		} else {
			InfoCastleAfter = ReadDataController.ds.GetTownGradeAtLevel(100);
			textMeshPrice.text = "Max level";
			Next.SetActive (false);
		}
		textMeshPrice.Commit ();
        textMeshLevelCastle.text = "Lv:" + GameManager.levelCastle.ToString();
        textMeshLevelCastle.Commit();

		textMeshInfoCastle [0].text = InfoCastleNow.attack.ToString();
		textMeshInfoCastle [1].text = InfoCastleNow.defense.ToString();
		textMeshInfoCastle [2].text = InfoCastleNow.maxhp.ToString();

		//UP
		textMeshIncrease [0].text = "+" + ( InfoCastleAfter.attack - InfoCastleNow.attack ).ToString();
		textMeshIncrease [1].text ="+"+ ( InfoCastleAfter.defense - InfoCastleNow.defense).ToString();
		textMeshIncrease [2].text ="+"+  (InfoCastleAfter.maxhp - InfoCastleNow.maxhp).ToString();
		// The loop uses textMeshInfoCastle's length for both arrays, so textMeshIncrease needs at
		// least as many entries.
		for (int i = 0; i < textMeshInfoCastle.Length; i++) {
			textMeshInfoCastle [i].Commit ();
			textMeshIncrease [i].Commit ();
		}

    }
    public void OnclickClose()
    {
        AudioController.Instance.SoundButtonAll();
        btnclose.enabled = false;
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
        // Only in tutorial step 4 does closing call tutorial5 on the select-map controller and
        // remove the pointer.
        if (GameManager.Tutorial == 4)
        {
            _SelectMapCon.GetComponent<SelectMapController>().tutorial5();
            if (_tutorial != null)
            {
                Destroy(_tutorial);
            }
        }
        
    }
    void Delete()
    {
        Destroy(gameObject);
    }
    public void OnclickUpgrade()
    {
        AudioController.Instance.SoundButtonAll();
        // The checks run in order. At the cap nothing is shown, past the stage limit notice 0
        // appears, and with too little gold notice 5 appears. Example: key_stage 2 allows upgrades
        // while the level is below 6, so 6 is the highest reachable level.
        if (GameManager.levelCastle < 100)
        {
            if (GameManager.levelCastle < GameManager.key_stage + 4)
            {
                if (GameManager.totalCoin >= price)
                {
                    AudioController.Instance.SoundSuccess();
                    GameManager.totalCoin -= price;
                    GameManager.levelCastle++;
                    // SetCastle runs after the increment, so the price and texts move on to the
                    // new next level.
                    SetCastle();
                    _SelectMapCon.GetComponent<SelectMapController>().SetCastlePointRed();
                    Instantiate(Resources.Load("Effect/EffUpTown"), PosEff.position, Quaternion.identity);
                }
                else
                {
                    ShowNotifice(5);
                }
            }
            else
            {
                ShowNotifice(0);
            }
        }
        if (GameManager.Tutorial == 4)
        {
            _tutorial.GetComponent<TutorialController>().SetArrow(1);
            _tutorial.transform.position = new Vector3(btnclose.gameObject.transform.position.x, btnclose.gameObject.transform.position.y, -2f);
        }
    }
    void ShowNotifice(int _type)
    {
        // The notice appears at this board's x, at y 0 and z -4, in front of the board, and learns
        // its message type from _type.
        GameObject go = Instantiate(Noti, new Vector3(transform.position.x, 0, -4), Quaternion.identity);
        go.GetComponent<NotificeController>().type = _type;
    }
}
