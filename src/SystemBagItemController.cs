/*
 * Lists unequipped bag items in a four-column scroll grid, split by typeBox into types below 11
 * and types 11 and up. When a cell reports a pick through ShowInfoItem, it fills an info pane. The
 * pane shows the icon, background tier, name and stars, plus a description built from the base
 * stats for the item's level, scaled per item type. Equipping writes the picked ItemID into the
 * hero slot chosen by typeBox, marks the item used, asks the equip screen to reload and destroys
 * this panel.
 */
using UnityEngine;

public class SystemBagItemController : MonoBehaviour
{
    public GameObject ItemBag;
    public GameObject Info;
    public GameObject Selected;
    public GameObject _InfoEquip;
    public Transform BG_Item;
    public tk2dSprite spriteBG;
    public tk2dSprite SpriteIconInfo;
    public tk2dSprite[] starsInfo;
    public tk2dTextMesh textMeshDesItemInfo;
    public tk2dTextMesh textMeshNameItemInfo;
    public tk2dUIScrollableArea Scroll;
    /// <summary>
    /// item is scratch for InstanceItem; itemInfo is the item last shown in the pane, and it is the
    /// one OnclickEquip marks as used.
    /// </summary>
    ItemController item, itemInfo;
    EquipmentBase equipBasic;
    public HeroesBag _heroesBag;
    /// <summary>
    /// 0 lists types below 11 and any other value lists types 11 and up; it also picks the hero
    /// slot, with 0 to 5 mapping to IDItem1 to IDItem6.
    /// </summary>
    public int typeBox;
    /// <summary>
    /// count is the number of cells placed so far and sets each new cell's grid spot; id is the
    /// ItemID shown in the pane.
    /// </summary>
    int count = 0; int id;
    #region type Item
    /// <summary>
    /// Description multiplier per item type, 35 entries indexed by TypeOfItem. Example: type 3
    /// shows attack * 0.495.
    /// </summary>
    float[] paramFollowItem = new float[]{
        0.825f, 1.155f, 1.65f, 
        0.495f, 1.65f, 2.475f, 
        1.65f, 1.65f, 1.65f, 
        0.825f, 0.825f, 0.65f, 
        0.65f, 0.65f, 1.3f, 
        1.3f, 0.65f, 1.3f, 
        0.65f, 1.0f, 1.0f, 
        1.0f, 1.0f, 0.75f, 
        1.0f, 0.65f, 0.65f, 
        0.65f, 0.65f, 0.65f, 
        0.65f, 0.65f, 0.65f, 
        0.65f, 0.65f};
    /// <summary>
    /// One star sprite per band of five levels, covering levels 1 to 20.
    /// </summary>
    string[] colorStar = new string[]{
        "eStar1", "eStar2",
        "eStar3", "eStar4",
    };
    /// <summary>
    /// Icon sprite per item type, with the same indexing and length as paramFollowItem.
    /// </summary>
    string[] nameSpriteWeapon = new string[]{
        "meiken", "anmie",
        "bingyan", "fengkuangmianju",
        "tiantangzhiji", "shengjian",
        "yangdao", "xiwa",
        "suiguchui", "leishen",
        "shengzhezhigong", "kuangzhan",
        "hudie", "tiaozhantoujin",
        "molongzhixin", "qiangxi", 
        "huiyao", "xianfengdun",
        "jingubang", "miyinchui",
        "huolizhiqiu", "shanbihufu",
        "sanhua", "zhenfen",
        "banjia", "shuijingjian",
        "biaoqiang", "yazhizhiren",
        "gongjizhizhua", "suozijia",
        "banshourenzhifu", "jiasushoutao",
        "xiaoji", "tieyitoukui",
        "yuandun",
    };
    #endregion
    private void Start()
    {
        ShowItem();
    }

    /// <summary>
    /// Only bag entries with isUse 0 get a cell.
    /// </summary>
    private void ShowItem()
    {
        for (int i = 0; i < DataController.ItemBags.Count; i++)
        {
            if (DataController.ItemBags[i].isUse == 0)
            {
                if (typeBox == 0)
                {
                    if (DataController.ItemBags[i].TypeOfItem < 11)
                    {
                        InstanceItem(i);
                    }
                }
                else
                {
                    if (DataController.ItemBags[i].TypeOfItem >= 11)
                    {
                        InstanceItem(i);
                    }
                }
            }
        }
        // Rows are count / 4 rounded up, one cell being 1.2 high. Examples: 7 and 8 items give 2
        // rows, 9 give 3.
        int rowCount = (count + 3) / 4;
        Scroll.ContentLength = 1.2f * rowCount;
    }
    /// <summary>
    /// Cells sit 1.2 apart, with centres offset 0.6 from BG_Item's origin, filling right and then
    /// down. Example: count 5 is column 1, row 1, placed at (1.8, -1.8).
    /// </summary>
    private void InstanceItem(int idB)
    {
        int column = count % 4;
        int row = count / 4;
        // The entry is looked up again by ItemID, and the result is handed to the cell, which also
        // gets this object as _Info.
        item = DataController.GetListItemBagByID(DataController.ItemBags[idB].ItemID);
        GameObject go = Instantiate(ItemBag);
        go.transform.parent = BG_Item;
        go.transform.localPosition = new Vector3(0.6f + 1.2f * column, -0.6f - 1.2f * row, 0f);
        go.transform.localScale = Vector3.one;
        go.GetComponent<InfoItemController>()._Info = this.gameObject;
        go.GetComponent<InfoItemController>().SetData(item);
        count++;
    }
    /// <summary>
    /// Remembers the item for OnclickEquip, shows the pane and moves the Selected marker to the
    /// given position, then fills the fields from the base stats for the item's level.
    /// </summary>
    public void ShowInfoItem(ItemController _Item, Vector3 Pos3)
    {
        id = _Item.ItemID;
        itemInfo = _Item;
        Info.SetActive(true);
        Selected.SetActive(true);
        Selected.transform.position = Pos3;

        equipBasic = ReadDataController.ds.GetEquipmentBaseAtLevel(_Item.LevelItem);
        SpriteIconInfo.SetSprite(nameSpriteWeapon[_Item.TypeOfItem]);
        SetBg(_Item.TypeOfItem);
        CheckDesFollowTypeItem(_Item.TypeOfItem);
        textMeshNameItemInfo.text = GameManager.nameWeapon[_Item.TypeOfItem];
        textMeshNameItemInfo.Commit();
        // Levels group in fives: the colour is (level - 1) / 5 and the star count is level % 5,
        // where 0 means 5. Example: level 7 gives eStar2 with 2 stars, and level 10 gives eStar2
        // with 5.
        int colorIndex = (_Item.LevelItem - 1) / 5;
        int starCount = _Item.LevelItem % 5;
        if (starCount == 0)
        {
            starCount = 5;
        }
        for (int i = 0; i < starsInfo.Length; i++)
        {
            if (i < starCount)
            {
                starsInfo[i].gameObject.SetActive(true);
                starsInfo[i].SetSprite(colorStar[colorIndex]);
            }
            else
            {
                starsInfo[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The slot ID is written before the item is marked used and before the equip screen reloads,
    /// and only then does this panel close.
    /// </summary>
    private void OnclickEquip()
    {
        AudioController.Instance.SoundButtonAll();
        checkIDItemEquip(typeBox);
        itemInfo.isUse = 1;
        _InfoEquip.GetComponent<InfoEquipItemController>().GetItemheroesAgain();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// A typeBox outside 0 to 5 leaves every slot unchanged.
    /// </summary>
    private void checkIDItemEquip(int type)
    {
        switch (type)
        {
            case 0: _heroesBag.IDItem1 = id; break;
            case 1: _heroesBag.IDItem2 = id; break;
            case 2: _heroesBag.IDItem3 = id; break;
            case 3: _heroesBag.IDItem4 = id; break;
            case 4: _heroesBag.IDItem5 = id; break;
            case 5: _heroesBag.IDItem6 = id; break;
        }
    }
    public void OnclickClose()
    {
        AudioController.Instance.SoundButtonAll();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Each type formats its desWeapon template with one to three base stats, each multiplied by
    /// that type's factor; each case fixes which stat fills which placeholder. Types outside 0 to
    /// 34 keep the previous text, which is still committed.
    /// </summary>
    private void CheckDesFollowTypeItem(int type)
    {
        switch (type)
        {
            case 0://meiken
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.defense * paramFollowItem[type], equipBasic.addHp * paramFollowItem[type]);
                break;
            case 1://anmie
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.attack * paramFollowItem[type], equipBasic.defense * paramFollowItem[type]);
                break;
            case 2://bingyan
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.addHp * paramFollowItem[type], equipBasic.attack * paramFollowItem[type]);
                break;
            case 3://fengkuangmianju
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.attack * paramFollowItem[type]);
                break;
            case 4://tiantangzhiji
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.attack * paramFollowItem[type]);
                break;
            case 5://shengjian
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.attack * paramFollowItem[type]);
                break;
            case 6://yangdao
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.attack * paramFollowItem[type]);
                break;
            case 7://xiwa
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.defense * paramFollowItem[type]);
                break;
            case 8://suiguchui
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.attack * paramFollowItem[type]);
                break;
            case 9://leishen
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.attack * paramFollowItem[type], equipBasic.attack * paramFollowItem[type]);
                break;
            case 10://shengzhezhigong
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.attack * paramFollowItem[type], equipBasic.armorpenetration * paramFollowItem[type]);
                break;
            case 11://kuangzhan
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.addHp * paramFollowItem[type], equipBasic.attack * paramFollowItem[type]);
                break;
            case 12://hudie
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.attack * paramFollowItem[type], equipBasic.armorpenetration * paramFollowItem[type], equipBasic.defense * paramFollowItem[type]);
                break;
            case 13://tiaozhantoujin
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.addHp * paramFollowItem[type], equipBasic.avoid * paramFollowItem[type]);
                break;
            case 14://molongzhixin
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.addHp * paramFollowItem[type]);
                break;
            case 15://qiangxi
                Debug.Log(GameManager.desWeapon[type]+" - "+ equipBasic.defense * paramFollowItem[type]);
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.defense * paramFollowItem[type]);
                break;
            case 16://huiyao
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.attack * paramFollowItem[type], equipBasic.critrate * paramFollowItem[type]);
                break;
            case 17://xianfengdun
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.avoid * paramFollowItem[type]);
                break;
            case 18://jingubang
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.attack * paramFollowItem[type], equipBasic.armorpenetration * paramFollowItem[type]);
                break;
            case 19://miyinchui
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.attack * paramFollowItem[type]);
                break;
            case 20://huolizhiqiu
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.addHp * paramFollowItem[type]);
                break;
            case 21://shanbihufu
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.armorpenetration * paramFollowItem[type]);
                break;
            case 22://sanhua
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.defense * paramFollowItem[type]);
                break;
            case 23://zhenfen
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.critrate * paramFollowItem[type]);
                break;
            case 24://banjia
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.defense * paramFollowItem[type]);
                break;
            case 25://shuijingjian
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.attack * paramFollowItem[type], equipBasic.attack * paramFollowItem[type]);
                break;
            case 26://biaoqiang
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.armorpenetration * paramFollowItem[type]);
                break;
            case 27://yazhizhiren
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.armorpenetration * paramFollowItem[type]);
                break;
            case 28://gongjizhizhua
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.attack * paramFollowItem[type]);
                break;
            case 29://suozijia
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.armorpenetration * paramFollowItem[type]);
                break;
            case 30://banshourenzhifu
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.addHp * paramFollowItem[type]);
                break;
            case 31://jiasushoutao
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.armorpenetration * paramFollowItem[type]);
                break;
            case 32://xiaoji
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.critrate * paramFollowItem[type]);
                break;
            case 33://tieyitoukui
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.defense * paramFollowItem[type]);
                break;
            case 34://yuandun
                textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type], equipBasic.armorpenetration * paramFollowItem[type]);
                break;
        }
        textMeshDesItemInfo.Commit();
    }
    /// <summary>
    /// Background tier by type: below 11, 11 to 18, 19 to 26, and 27 and up.
    /// </summary>
    private void SetBg(int type)
    {
        if (type < 11)
        {
            spriteBG.SetSprite("equipmentbg1");
        }
        else if (type < 19)
        {
            spriteBG.SetSprite("equipmentbg2");
        }
        else if (type < 27)
        {
            spriteBG.SetSprite("equipmentbg3");
        }
        else
        {
            spriteBG.SetSprite("equipmentbg4");
        }
    }
}
