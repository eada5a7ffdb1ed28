using UnityEngine;

/// <summary>
/// One hero's equipment popup. BG_Item[n] shows bag slot n: an empty slot opens the bag, and a
/// tapped item shows its details, to take it off or upgrade it.
/// </summary>
public class InfoEquipItemController : MonoBehaviour
{
    public int idHr;
    public GameObject _SystemItem;
    public GameObject Item;
    public GameObject[] BG_Item;
    public GameObject Info;
    public tk2dSprite spriteBG;
    public tk2dSprite SpriteIconInfo;
    public tk2dSprite[] starsInfo;
    public tk2dTextMesh textMeshNameItemInfo;
    public tk2dTextMesh textMeshDesItemInfo;
    HeroesBag heroesBag;
    ItemController item;
    GameObject tileItem;
    int posInBag;
    string[] colorStar = new string[] { "eStar1", "eStar2", "eStar3", "eStar4" };
    string[] nameSpriteWeapon = new string[]{
        "meiken", "anmie", "bingyan", "fengkuangmianju", "tiantangzhiji", "shengjian", "yangdao",
        "xiwa", "suiguchui", "leishen", "shengzhezhigong", "kuangzhan", "hudie", "tiaozhantoujin",
        "molongzhixin", "qiangxi", "huiyao", "xianfengdun", "jingubang", "miyinchui", "huolizhiqiu",
        "shanbihufu", "sanhua", "zhenfen", "banjia", "shuijingjian", "biaoqiang", "yazhizhiren",
        "gongjizhizhua", "suozijia", "banshourenzhifu", "jiasushoutao", "xiaoji", "tieyitoukui", "yuandun"};
    /// <summary>
    /// As in SystemBagItemController: a multiplier per type, and the stats that desWeapon[type]
    /// shows in order (a attack, d defense, h addHp, p armorpenetration, v avoid, c critrate).
    /// </summary>
    float[] paramFollowItem = new float[]{
        0.825f, 1.155f, 1.65f, 0.495f, 1.65f, 2.475f, 1.65f, 1.65f, 1.65f, 0.825f, 0.825f, 0.65f,
        0.65f, 0.65f, 1.3f, 1.3f, 0.65f, 1.3f, 0.65f, 1.0f, 1.0f, 1.0f, 1.0f, 0.75f,
        1.0f, 0.65f, 0.65f, 0.65f, 0.65f, 0.65f, 0.65f, 0.65f, 0.65f, 0.65f, 0.65f};
    string[] statFollowItem = new string[]{
        "dh", "ad", "ha", "a", "a", "a", "a", "d", "a", "aa", "ap", "ha", "apd", "hv", "h", "d", "ac", "v",
        "ap", "a", "h", "p", "d", "c", "d", "aa", "p", "p", "a", "p", "h", "p", "c", "d", "p"};

    void Start()
    {
        SetItemInHeroesBag();
    }

    /// <summary>
    /// Like HeroesItemController: a slot's first child is its item tile, replaced on each redraw.
    /// </summary>
    void SetItemInHeroesBag()
    {
        heroesBag = DataController.GetListBagByIDHero(idHr);
        int[] ids = IdsInBag();
        for (int i = 0; i < BG_Item.Length; i++)
        {
            if (BG_Item[i].transform.childCount > 0)
            {
                Destroy(BG_Item[i].transform.GetChild(0).gameObject);
            }
            if (ids[i] != -1)
            {
                GameObject go = Instantiate(Item);
                go.transform.parent = BG_Item[i].transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.GetComponent<InfoItemController>()._Info = gameObject;
                go.GetComponent<InfoItemController>().PosInBag = i;
                go.GetComponent<InfoItemController>().SetData(DataController.GetListItemBagByID(ids[i]));
            }
        }
    }

    int[] IdsInBag()
    {
        return new int[] { heroesBag.IDItem1, heroesBag.IDItem2, heroesBag.IDItem3, heroesBag.IDItem4, heroesBag.IDItem5, heroesBag.IDItem6 };
    }

    public void GetItemheroesAgain()
    {
        SetItemInHeroesBag();
        _SystemItem.GetComponent<SystemItemController>().SetHeroesItemCon(idHr);
    }

    public void ShowInfoItem(ItemController _Item, int _posInBag, GameObject tile)
    {
        item = _Item;
        posInBag = _posInBag;
        tileItem = tile;
        Info.SetActive(true);
        int t = item.TypeOfItem;
        EquipmentBase e = ReadDataController.ds.GetEquipmentBaseAtLevel(item.LevelItem);
        SpriteIconInfo.SetSprite(nameSpriteWeapon[t]);
        spriteBG.SetSprite("equipmentbg" + (t < 11 ? 1 : t < 19 ? 2 : t < 27 ? 3 : 4));
        textMeshNameItemInfo.text = GameManager.nameWeapon[t];
        textMeshNameItemInfo.Commit();
        object[] args = new object[statFollowItem[t].Length];
        for (int i = 0; i < args.Length; i++)
        {
            char c = statFollowItem[t][i];
            args[i] = (c == 'a' ? e.attack : c == 'd' ? e.defense : c == 'h' ? e.addHp : c == 'p' ? e.armorpenetration : c == 'v' ? e.avoid : e.critrate) * paramFollowItem[t];
        }
        textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[t], args);
        textMeshDesItemInfo.Commit();
        // Five levels per star colour, 1 to 5 stars of it.
        int starCount = item.LevelItem % 5 == 0 ? 5 : item.LevelItem % 5;
        for (int i = 0; i < starsInfo.Length; i++)
        {
            starsInfo[i].gameObject.SetActive(i < starCount);
            starsInfo[i].SetSprite(colorStar[(item.LevelItem - 1) / 5]);
        }
    }

    public void AfterCloseUpgrade(ItemController _item)
    {
        tileItem.GetComponent<InfoItemController>().SetData(_item);
        ShowInfoItem(_item, posInBag, tileItem);
        _SystemItem.GetComponent<SystemItemController>().SetHeroesItemCon(idHr);
    }

    /// <summary>
    /// An empty slot opens the bag; the slot's index is the bag's typeBox.
    /// </summary>
    void OnclickBoxItem(tk2dUIItem uiitem)
    {
        int index = uiitem.gameObject.GetComponent<IndexController>().index;
        if (IdsInBag()[index] != -1)
        {
            return;
        }
        AudioController.Instance.SoundButtonAll();
        GameObject go = Instantiate(Resources.Load("SelectMap/BagItem"), transform.position, Quaternion.identity) as GameObject;
        go.GetComponent<SystemBagItemController>().typeBox = index;
        go.GetComponent<SystemBagItemController>()._heroesBag = heroesBag;
        go.GetComponent<SystemBagItemController>()._InfoEquip = gameObject;
    }

    void OnclickTakeOff()
    {
        AudioController.Instance.SoundButtonAll();
        switch (posInBag)
        {
            case 0: heroesBag.IDItem1 = -1; break;
            case 1: heroesBag.IDItem2 = -1; break;
            case 2: heroesBag.IDItem3 = -1; break;
            case 3: heroesBag.IDItem4 = -1; break;
            case 4: heroesBag.IDItem5 = -1; break;
            case 5: heroesBag.IDItem6 = -1; break;
        }
        item.isUse = 0;
        Info.SetActive(false);
        GetItemheroesAgain();
    }

    void OnclickUpgrade()
    {
        AudioController.Instance.SoundButtonAll();
        GameObject go = Instantiate(Resources.Load("SelectMap/UpgradeItem"), transform.position, Quaternion.identity) as GameObject;
        go.GetComponent<SystemUpgradeItemController>().item = item;
        go.GetComponent<SystemUpgradeItemController>()._InfoEquip = gameObject;
    }

    void OnclickClose()
    {
        AudioController.Instance.SoundButtonAll();
        Destroy(gameObject);
    }
}
