/*
 * Shows the equipment board scaled in. A hero tap opens the InfoEquipItem popup only when
 * GameManager.levelHero for that index is above zero, so taps on level-0 heroes do nothing. The
 * popup receives the hero id and this object, through which SetHeroesItemCon refreshes that hero's
 * bag display.
 */
using UnityEngine;
using DG.Tweening;

public class SystemItemController : MonoBehaviour {
    public GameObject board;
    public BoxCollider btnclose;
    public HeroesItemController[] HeroesItemCon;
    void Start () {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
    }

    void OnclickHeroes(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        int index = uiitem.gameObject.GetComponent<IndexController>().index;
        if (GameManager.levelHero[index] > 0)
        {
            GameObject _InfoI = Instantiate(Resources.Load("SelectMap/InfoEquipItem"), transform.position, Quaternion.identity) as GameObject;
            _InfoI.GetComponent<InfoEquipItemController>().idHr = index;
            _InfoI.GetComponent<InfoEquipItemController>()._SystemItem = gameObject;
            _InfoI.transform.position = transform.position;
        }
    }
    public void OnclickClose()
    {
        AudioController.Instance.SoundButtonAll();
        btnclose.enabled = false;
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
    }
    void Delete()
    {
        Destroy(gameObject);
    }
    public void SetHeroesItemCon(int idHr)
    {
        HeroesItemCon[idHr].SetItemInHeroesBag();
    }
}
