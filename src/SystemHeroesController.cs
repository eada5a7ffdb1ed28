/*
 * Shows the heroes board, scaling it in and, in tutorial steps 4 and 5, pointing the tutorial
 * arrow at the first hero. Tapping a hero opens the InfoHeroes popup with that id and a link back
 * to this object, which the popup can use through SetHeroAgain to refresh that hero's entry.
 * Opening the popup or closing the board removes the pointer, and TutorialClose places a new one
 * on the close button.
 */
using UnityEngine;
using DG.Tweening;
public class SystemHeroesController : MonoBehaviour {
    public GameObject board;
    public BoxCollider btnclose;
    public GameObject[] boardHero;
    private GameObject _tutorial;

    void Start () {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(tutorial);
    }
    void tutorial()
    {
        if(GameManager.Tutorial == 4 || GameManager.Tutorial == 5)
        {
            _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
            _tutorial.transform.parent = transform;
            _tutorial.transform.position = new Vector3(boardHero[0].transform.position.x, boardHero[0].transform.position.y, -2f);
            _tutorial.GetComponent<TutorialController>().SetArrow(0);
            _tutorial.GetComponent<TutorialController>()._target = gameObject;
        }
    }
    void OnclickHeroes(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        // The button index is both the InfoHeroes id and the boardHero index used later by
        // SetHeroAgain.
        int index = uiitem.gameObject.GetComponent<IndexController>().index;
        checkHeroes(index);
    }
    public void checkHeroes(int idHr)
    {
        // The popup spawns at this board's position.
        GameObject _InfoH = Instantiate(Resources.Load("SelectMap/InfoHeroes"), transform.position, Quaternion.identity) as GameObject;
        _InfoH.GetComponent<InfoHeroesController>().idHr = idHr;
        _InfoH.GetComponent<InfoHeroesController>().systemHero = gameObject;
        if(_tutorial != null)
        {
            Destroy(_tutorial);
        }
    }
    public void SetHeroAgain(int idH)
    {
        // idH indexes boardHero and uses the same ids as the hero buttons.
        boardHero[idH].GetComponent<HeroesInfoController>().checkHeroes();
    }
    public void OnclickClose()
    {
        AudioController.Instance.SoundButtonAll();
        btnclose.enabled = false;
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
        if (_tutorial != null)
        {
            Destroy(_tutorial);
        }
    }
    void Delete()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// Places a new pointer with arrow style 1 on the close button and stores it in _tutorial, so
    /// OnclickClose will remove it.
    /// </summary>
    public void TutorialClose()
    {
        _tutorial = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tutorial.transform.parent = transform;
        _tutorial.transform.position = new Vector3(btnclose.gameObject.transform.position.x, btnclose.gameObject.transform.position.y, -2f);
        _tutorial.GetComponent<TutorialController>().SetArrow(1);
        _tutorial.GetComponent<TutorialController>()._target = gameObject;
    }
}
