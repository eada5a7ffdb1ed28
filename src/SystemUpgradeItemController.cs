/*
 * Panel that tries to raise an equipment item's level by sacrificing up to five bag items. Start
 * shows the item's icon, tier background and stars. The dedication box opens BagItemUpgrade and
 * hands it this panel. checkInstanceItemDedication reads GameManager.idItemUpgrade, shows the
 * chosen items and adds up their success points. The coin and diamond buttons charge a fee and
 * roll against maxPointSuccess. A success raises LevelItem and consumes the items. A failure
 * consumes them only on the coin path. Closing clears the selection and returns the item to
 * InfoEquipItemController.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class SystemUpgradeItemController : MonoBehaviour
{
	private int countItem;

	private float maxPointSuccess;

	private float percentSuccess;

	/// <summary>
	/// The item tier is set by TypeOfItem: below 11, 11–18, 19–26, and 27 or higher. These arrays
	/// are indexed in reverse tier order, so the lowest tier uses index 3.
	/// </summary>
	private float[] pointUpgrade = new float[4] { 1f, 2f, 3f, 4f };

	private float[] pointbaseUpgrade = new float[4] { 1f, 2f, 3f, 5f };

	private float[] pointlevelUpgrade = new float[4] { 0.2f, 0.3f, 0.4f, 0.5f };

	public GameObject ItemPrefab;

	public GameObject _InfoEquip;

	public GameObject[] BG_ItemDedication;

	/// <summary>
	/// Five slots, matching the five BG_ItemDedication positions and the five-item minimum checked
	/// before an upgrade.
	/// </summary>
	private ItemController[] itemDedication = new ItemController[5];

	public tk2dSprite BG_ItemUpgrade;

	public tk2dSprite IconItemUpgrade;

	public tk2dSprite[] Stars;

	public SkeletonAnimation SkeletonAnimation;

	public ItemController item;

	private string[] colorStar = new string[4] { "eStar1", "eStar2", "eStar3", "eStar4" };

	public GameObject Noti;

	private string[] nameSpriteWeapon = new string[35]
	{
		"meiken", "anmie", "bingyan", "fengkuangmianju", "tiantangzhiji", "shengjian", "yangdao", "xiwa", "suiguchui", "leishen",
		"shengzhezhigong", "kuangzhan", "hudie", "tiaozhantoujin", "molongzhixin", "qiangxi", "huiyao", "xianfengdun", "jingubang", "miyinchui",
		"huolizhiqiu", "shanbihufu", "sanhua", "zhenfen", "banjia", "shuijingjian", "biaoqiang", "yazhizhiren", "gongjizhizhua", "suozijia",
		"banshourenzhifu", "jiasushoutao", "xiaoji", "tieyitoukui", "yuandun"
	};

	// Start is called before the first frame update
	private void Start()
	{
		SetItemUpgrade();
	}

	private void SetItemUpgrade()
	{
		IconItemUpgrade.SetSprite(nameSpriteWeapon[item.TypeOfItem]);
		SetBg(item.TypeOfItem);
		SetStar();
	}

	private void SetStar()
	{
		if (item.TypeOfItem < 11)
		{
			// Example: TypeOfItem 5 at level 3 gives 5 + 2·4 = 13, and TypeOfItem 30 at level 3
			// gives 10 + 2·1 = 12.
			maxPointSuccess = 5f + (item.LevelItem - 1) * pointUpgrade[3];
		}
		else if (item.TypeOfItem < 19)
		{
			maxPointSuccess = 6f + (item.LevelItem - 1) * pointUpgrade[2];
		}
		else if (item.TypeOfItem < 27)
		{
			maxPointSuccess = 8f + (item.LevelItem - 1) * pointUpgrade[1];
		}
		else
		{
			maxPointSuccess = 10f + (item.LevelItem - 1) * pointUpgrade[0];
		}
		// Star colour changes every five levels: levels 1–5 use index 0 and levels 16–20 use index
		// 3. Level 7 shows 2 stars, and level 10 gives remainder 0, which shows 5.
		int colorIndex = (item.LevelItem - 1) / 5;
		int starCount = item.LevelItem % 5;
		if (starCount == 0)
		{
			starCount = 5;
		}
		for (int i = 0; i < Stars.Length; i++)
		{
			if (i < starCount)
			{
				Stars[i].gameObject.SetActive(value: true);
				Stars[i].SetSprite(colorStar[colorIndex]);
			}
			else
			{
				Stars[i].gameObject.SetActive(value: false);
			}
		}
	}

	private void SetBg(int type)
	{
		if (type < 11)
		{
			BG_ItemUpgrade.SetSprite("equipmentbg1");
			return;
		}
		if (type < 19)
		{
			BG_ItemUpgrade.SetSprite("equipmentbg2");
			return;
		}
		if (type < 27)
		{
			BG_ItemUpgrade.SetSprite("equipmentbg3");
			return;
		}
		BG_ItemUpgrade.SetSprite("equipmentbg4");
	}

	private void OnclickBoxItemDedication()
	{
		AudioController.Instance.SoundButtonAll();
		((GameObject)Object.Instantiate(Resources.Load("SelectMap/BagItemUpgrade"), base.transform.position, Quaternion.identity)).GetComponent<BagItemUpgradeController>()._SystemUpItem = base.gameObject;
	}

	private void OnclickUpgradeByCoin()
	{
		AudioController.Instance.SoundButtonAll();
		// An upgrade needs at least five dedicated items and a level below 20, which keeps
		// colorIndex within the four colorStar entries. Notice 2 means too few items, 4 means max
		// level and 5 means too few coins.
		if (countItem >= 5)
		{
			if (item.LevelItem < 20)
			{
				if (GameManager.totalCoin >= 50000)
				{
					GameManager.totalCoin -= 50000;
					SetAfterUpgrade(0);
				}
				else
				{
					ShowNotifice(5);
				}
			}
			else
			{
				ShowNotifice(4);
			}
		}
		else
		{
			ShowNotifice(2);
		}
	}

	private void OnclickUpgradeByDiamond()
	{
		AudioController.Instance.SoundButtonAll();
		if (countItem >= 5)
		{
			if (item.LevelItem < 20)
			{
				if (GameManager.totalDiamond >= 100)
				{
					GameManager.totalDiamond -= 100;
					SetAfterUpgrade(1);
				}
				else
				{
					ShowNotifice(6);
				}
			}
			else
			{
				ShowNotifice(4);
			}
		}
		else
		{
			ShowNotifice(2);
		}
	}

	private void SetAfterUpgrade(int typeUp)
	{
		// Random.Range with floats can return either bound, so the chance is about percentSuccess
		// / maxPointSuccess and success is certain once the points reach the maximum. Example:
		// five level-1 items of TypeOfItem 30 give 5 points against a maximum of 13, about 38 %.
		if (Random.Range(0f, maxPointSuccess) <= percentSuccess)
		{
			Object.Instantiate(Resources.Load("Effect/EffUpTown"), new Vector3(base.transform.position.x, 0f, -3f), Quaternion.identity);
			item.LevelItem++;
			SetStar();
			RemoveItem();
			SetIDItem();
			DeleteChild();
			countItem = 0;
		}
		else
		{
			ShowNotifice(14);
			// After a failed diamond upgrade the dedicated items and countItem stay in place, so
			// the player can retry. A failed coin upgrade clears them.
			if (typeUp == 0)
			{
				SetStar();
				RemoveItem();
				SetIDItem();
				DeleteChild();
				countItem = 0;
			}
		}
	}

	private void RemoveItem()
	{
		for (int i = 0; i < itemDedication.Length; i++)
		{
			// Removes the sacrificed items from DataController.ItemBags by reference.
			DataController.ItemBags.Remove(itemDedication[i]);
		}
	}

	public void checkInstanceItemDedication()
	{
		DeleteChild();
		percentSuccess = 0f;
		countItem = 0;
		// Assumes at most five selected ids, the size of itemDedication and BG_ItemDedication.
		for (int i = 0; i < GameManager.idItemUpgrade.Count; i++)
		{
			itemDedication[i] = DataController.GetListItemBagByID(GameManager.idItemUpgrade[i]);
			if (itemDedication[i].TypeOfItem < 11)
			{
				// Lowest tier: 5 points plus 0.5 per level above 1, so a level-3 item adds 6.
				percentSuccess += pointbaseUpgrade[3] + (itemDedication[i].LevelItem - 1) * pointlevelUpgrade[3];
			}
			else if (itemDedication[i].TypeOfItem < 19)
			{
				percentSuccess += pointbaseUpgrade[2] + (itemDedication[i].LevelItem - 1) * pointlevelUpgrade[2];
			}
			else if (itemDedication[i].TypeOfItem < 27)
			{
				percentSuccess += pointbaseUpgrade[1] + (itemDedication[i].LevelItem - 1) * pointlevelUpgrade[1];
			}
			else
			{
				percentSuccess += pointbaseUpgrade[0] + (itemDedication[i].LevelItem - 1) * pointlevelUpgrade[0];
			}
			GameObject itemTile = Object.Instantiate(ItemPrefab);
			itemTile.transform.parent = BG_ItemDedication[i].transform;
			itemTile.transform.localPosition = Vector3.zero;
			itemTile.GetComponent<InfoItemController>().SetData(itemDedication[i]);
			countItem++;
		}
		Debug.Log(percentSuccess + " - " + maxPointSuccess);
	}

	private void DeleteChild()
	{
		for (int i = 0; i < BG_ItemDedication.Length; i++)
		{
			// Each slot holds at most one tile, so only its first child is destroyed.
			if (BG_ItemDedication[i].transform.childCount > 0)
			{
				Object.Destroy(BG_ItemDedication[i].transform.GetChild(0).gameObject);
			}
		}
	}

	private void OnclickClose()
	{
		AudioController.Instance.SoundButtonAll();
		// Clearing idItemUpgrade lets the next panel start with no dedicated items.
		SetIDItem();
		_InfoEquip.GetComponent<InfoEquipItemController>().AfterCloseUpgrade(item);
		Object.Destroy(base.gameObject);
	}

	private void SetIDItem()
	{
		GameManager.idItemUpgrade.Clear();
	}

	private void ShowNotifice(int _type)
	{
		Object.Instantiate(Noti, new Vector3(base.transform.position.x, 0f, -4f), Quaternion.identity).GetComponent<NotificeController>().type = _type;
	}
}
