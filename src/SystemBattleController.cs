/*
 * Runs a hero-selection board for a battle. The board scales in first, and then the picked heroes
 * and the pack offers are drawn from GameManager state. GameManager.allHeroBattle holds four
 * slots, each either a hero id or -1 for empty. Tapping a hero toggles it into the first free slot
 * or out of its slot, and checkPicked redraws the slot cards and tick marks from that array. Pack
 * buttons spawn a pack prefab that holds a reference back to this object. Closing shrinks and
 * destroys the board, while starting loads the gameplay loading scene after a short wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class SystemBattleController : MonoBehaviour {
    public GameObject board;
    public BoxCollider btnclose;
    /// <summary>
    /// imageTickUnit is indexed by hero id and UnitSelected by slot number 0 to 3, so the two
    /// arrays are never indexed with the same value.
    /// </summary>
    public GameObject[] imageTickUnit, UnitSelected;

    /// <summary>
    /// Holds the spawned tutorial pointer while one is shown, and stays null when the tutorial step
    /// does not match.
    /// </summary>
    GameObject _tutorial;
    /// <summary>
    /// Anchor points for the tutorial pointer: the two hero buttons it points at in steps 0 and 2,
    /// and the battle button it moves to after a pick.
    /// </summary>
    public Transform pointHeroWin;
    public Transform pointHeroZeus;
    public Transform pointBattle;

    /// <summary>
    /// Packs is indexed in parallel with GameManager.key_Pack, and a positive key hides that pack's
    /// offer.
    /// </summary>
    public GameObject[] Packs;
    /// <summary>
    /// The board starts at a tenth of its size and grows back with an overshoot over half a second.
    /// The tutorial appears only when that tween completes, while the selection and pack state are
    /// drawn at once.
    /// </summary>
    void Start ()
    {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(SetTutorial);
        checkPicked();
        SetPack();
    }
    /// <summary>
    /// Tutorial steps 0 and 2 each point at a different hero, and any other step shows nothing
    /// here.
    /// </summary>
    private void SetTutorial()
    {
        if(GameManager.Tutorial == 0)
        {
            tutorial1();
        }
        else if(GameManager.Tutorial == 2)
        {
            tutorial2();
        }
    }
    private void tutorial1()
    {
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = transform;
        // z is forced to -2 so the pointer sits in front of the board, while x and y follow the
        // anchor.
        _tutorial.transform.position = new Vector3(pointHeroWin.position.x, pointHeroWin.position.y, -2f);
        _tutorial.GetComponent<TutorialController>().SetArrow(0); 
        _tutorial.GetComponent<TutorialController>()._target = gameObject;
    }
    private void tutorial2()
    {
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = transform;
        _tutorial.transform.position = new Vector3(pointHeroZeus.position.x, pointHeroZeus.position.y, -2f);
        _tutorial.GetComponent<TutorialController>().SetArrow(0);
        _tutorial.GetComponent<TutorialController>()._target = gameObject;
    }
    /// <summary>
    /// The tapped button's IndexController index is the hero id.
    /// </summary>
    void OnclickPickHero(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        int _idHero = uiitem.gameObject.GetComponent<IndexController>().index;
        CheckPickHero(_idHero);
    }
    void OnclickPackMirana()
    {
        Debug.Log("a");
        AudioController.Instance.SoundButtonAll();
        LoadResourcePack("packMirana");
    }
    void OnclickPackMiss()
    {
        Debug.Log("b");
        AudioController.Instance.SoundButtonAll();
        LoadResourcePack("packMiss");
    }
    void LoadResourcePack(string _name)
    {
        // The prefab is loaded by name from the SelectMap folder, parented beside this board
        // rather than under it, and centred in x and y while keeping its own z.
        GameObject go = Instantiate(Resources.Load("SelectMap/" + _name)) as GameObject;
        go.GetComponent<SystemPackController>()._SelectMapCon = gameObject;
        go.transform.parent = transform.parent;
        go.transform.localPosition = new Vector3(0, 0, go.transform.localPosition.z);
    }
    /// <summary>
    /// Toggles a hero. If its id is already in a slot, that slot goes back to -1 and its card and
    /// tick are hidden. Otherwise the hero fills the first -1 slot and plays its voice line. If all
    /// four slots are full and the id is new, the slots stay as they are. Example: slots {0, 3, -1,
    /// -1} and id 5 give {0, 3, 5, -1}; tapping 3 then gives {0, -1, 5, -1}.
    /// </summary>
    public void CheckPickHero(int idbtn)
    {
        bool wasPicked = false;
        for(int i = 0; i < 4; i++)
        {
            if(GameManager.allHeroBattle[i] == idbtn)
            {
                GameManager.allHeroBattle[i] = -1;
                UnitSelected[i].gameObject.SetActive(false);
                imageTickUnit[idbtn].SetActive(false);
                wasPicked = true;
                // Only one slot is cleared per tap.
                break;
            }
        }
        if(wasPicked == false)
        {
            for(int i = 0; i < 4; i++)
            {
                if (GameManager.allHeroBattle[i] == -1)
                {
                    checkSound(idbtn);
                    GameManager.allHeroBattle[i] = idbtn;
                    imageTickUnit[idbtn].SetActive(true);
                    break;
                }
            }
        }
        // checkPicked only turns cards on, so the hiding above is what keeps an emptied slot's
        // card off.
        checkPicked();
        // In tutorial steps 0 and 2, any hero tap moves the pointer with arrow style 1 to the
        // battle button, whether the tap added or removed a hero.
        if ((GameManager.Tutorial == 0 || GameManager.Tutorial == 2) && _tutorial != null)
        {
            _tutorial.GetComponent<TutorialController>().SetArrow(1);
            _tutorial.transform.position = new Vector3(pointBattle.position.x, pointBattle.position.y, -2f);
        }
    }
    /// <summary>
    /// Hides each pack whose key is positive and counts the rest. With one unowned pack left, that
    /// pack moves to x = 0. With none left, the board moves to y = -0.3. With two or more,
    /// positions stay unchanged. Example: keys {1, 0} hide pack 0 and centre pack 1.
    /// </summary>
    public void SetPack()
    {
        int unownedCount = 0;
        for(int i = 0; i < GameManager.key_Pack.Length; i++)
        {
            if(GameManager.key_Pack[i] > 0)
            {
                Packs[i].SetActive(false);
            }
            else
            {
                unownedCount++;
            }
        }
        for(int i = 0; i < GameManager.key_Pack.Length; i++)
        {
            // With unownedCount == 1, the loop returns at the first unowned pack, which is the only
            // one.
            if(unownedCount == 1)
            {
                if(GameManager.key_Pack[i] <= 0)
                {
                    Packs[i].transform.localPosition = new Vector3(0, Packs[i].transform.localPosition.y, 0);
                    return;
                }
            }
            else if(unownedCount == 0)
            {
                board.transform.localPosition = new Vector3(0, -0.3f, 0);
            }
        }
    }
    /// <summary>
    /// Plays a voice line for hero ids 0 through 10; any other id plays nothing.
    /// </summary>
    void checkSound(int idHero)
    {
        switch (idHero)
        {
            case 0:
                AudioController.Instance.SoundVoiceWin();
                break;
            case 1:
                AudioController.Instance.SoundVoiceZeus();
                break;
            case 2:
                AudioController.Instance.SoundVoiceRexxa();
                break;
            case 3:
                AudioController.Instance.SoundVoiceMirana();
                break;
            case 4:
                AudioController.Instance.SoundVoiceYur();
                break;
            case 5:
                AudioController.Instance.SoundVoicePanda();
                break;
            case 6:
                AudioController.Instance.SoundVoiceMiss();
                break;
            case 7:
                AudioController.Instance.SoundVoiceRylai();
                break;
            case 8:
                AudioController.Instance.SoundVoiceOmni();
                break;
            case 9:
                AudioController.Instance.SoundVoiceDemon();
                break;
            case 10:
                AudioController.Instance.SoundVoiceTraxex();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// For every filled slot, shows and refreshes that slot's card and ticks the hero's button. It
    /// never hides anything.
    /// </summary>
    void checkPicked()
    {
        for (int i = 0; i < 4; i++)
        {
            if(GameManager.allHeroBattle[i] != -1)
            {
                UnitSelected[i].gameObject.SetActive(true);
                UnitSelected[i].gameObject.GetComponent<HeroesSelectedController>().SetHeroesSelected();
                imageTickUnit[GameManager.allHeroBattle[i]].SetActive(true);
            }
        }

    }

    /// <summary>
    /// The index here is a slot number, not a hero id.
    /// </summary>
    void OnclickHeroesSelected(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        int index = uiitem.gameObject.GetComponent<IndexController>().index;
        // The tick is cleared before the slot is reset, because the slot's value is the hero id
        // that finds the tick.
        imageTickUnit[GameManager.allHeroBattle[index]].SetActive(false);
        GameManager.allHeroBattle[index] = -1;
        UnitSelected[index].gameObject.SetActive(false);
    }
    public void OnclickClose()
    {
        AudioController.Instance.SoundButtonAll();
        // Disabling the close collider first stops a second tap during the half-second shrink from
        // starting another close.
        btnclose.enabled = false;
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
    }
    void Delete()
    {
        Destroy(gameObject);
    }
    public void OnclickStart()
    {
        AudioController.Instance.SoundButtonAll();
        StartCoroutine(LoadScene());
    }
    IEnumerator LoadScene()
    {
        // WaitForSeconds runs on scaled time, so the scene loads 0.2 game seconds after the tap.
        yield return new WaitForSeconds(0.2f);
        SceneManager.LoadScene("LoadingGamePlay"); 
    }
}
