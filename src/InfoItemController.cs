/*
 * Draws one equipment slot: its sprite, its tier background and a row of stars from the item's
 * level. Clicks are routed by typeClick: 0 opens the equip info panel, 1 the bag item info, and
 * any other value toggles the item in GameManager.idItemUpgrade. SetData must run before a click,
 * since every click path uses the stored item.
 */
using System;
using UnityEngine;

public class InfoItemController : MonoBehaviour
{
	private string[] colorStar = new string[]
	{
		"eStar1",
		"eStar2",
		"eStar3",
		"eStar4"
	};

	public int typeClick;

	public int PosInBag;

	private int level;

	private ItemController Items;

	public tk2dSprite spriteItem;

	public tk2dSprite spriteBG;

	public tk2dSprite[] star;

	public GameObject systemStar;

	public GameObject _Info;

	public GameObject imgTicked;

	/// <summary>
	/// Indexed by item type, so valid types are 0 to 34.
	/// </summary>
	private string[] nameSpriteWeapon = new string[]
	{
		"meiken",
		"anmie",
		"bingyan",
		"fengkuangmianju",
		"tiantangzhiji",
		"shengjian",
		"yangdao",
		"xiwa",
		"suiguchui",
		"leishen",
		"shengzhezhigong",
		"kuangzhan",
		"hudie",
		"tiaozhantoujin",
		"molongzhixin",
		"qiangxi",
		"huiyao",
		"xianfengdun",
		"jingubang",
		"miyinchui",
		"huolizhiqiu",
		"shanbihufu",
		"sanhua",
		"zhenfen",
		"banjia",
		"shuijingjian",
		"biaoqiang",
		"yazhizhiren",
		"gongjizhizhua",
		"suozijia",
		"banshourenzhifu",
		"jiasushoutao",
		"xiaoji",
		"tieyitoukui",
		"yuandun"
	};

	public void OnclickItem()
	{
		if (this.typeClick == 0)
		{
			this._Info.GetComponent<InfoEquipItemController>().ShowInfoItem(this.Items, this.PosInBag, base.gameObject);
		}
		else if (this.typeClick == 1)
		{
			this._Info.GetComponent<SystemBagItemController>().ShowInfoItem(this.Items, base.transform.position);
		}
		else
		{
			this.SetTicked();
		}
	}

	private void SetTicked()
	{
		// Toggles this item's id in the upgrade list. No more than five ids are added.
		{
			bool wasTicked = false;
			for (int i = 0; i < GameManager.idItemUpgrade.Count; i++)
			{
				if (GameManager.idItemUpgrade[i] == this.Items.ItemID)
				{
					// Removal is by value and the loop breaks at once, so iteration never
					// continues over the changed list.
					GameManager.idItemUpgrade.Remove(this.Items.ItemID);
					this.imgTicked.SetActive(false);
					wasTicked = true;
					break;
				}
			}
			if (!wasTicked && GameManager.idItemUpgrade.Count < 5)
			{
				GameManager.idItemUpgrade.Add(this.Items.ItemID);
				this.imgTicked.SetActive(true);
			}
		}
	}

	public void SetData(ItemController it)
	{
		this.Items = it;
		this.spriteItem.SetSprite(this.nameSpriteWeapon[it.TypeOfItem]);
		this.SetBg(it.TypeOfItem);
		// Each color holds five levels. Level 7 gives color 1 and 7 % 5 = 2 stars, level 10 gives
		// color 1 with five stars, and level 1 gives color 0 with one star. The four colors cover
		// levels 1 to 20.
		int colorIndex = (it.LevelItem - 1) / 5;
		int starCount = it.LevelItem % 5;
		if (starCount == 0)
		{
			starCount = 5;
		}
		for (int i = 0; i < this.star.Length; i++)
		{
			if (i < starCount)
			{
				this.star[i].gameObject.SetActive(true);
				this.star[i].SetSprite(this.colorStar[colorIndex]);
			}
			else
			{
				this.star[i].gameObject.SetActive(false);
			}
		}
		// In upgrade mode the tick mark is set from the shared list rather than from any state
		// kept in this cell.
		if (this.typeClick == 2)
		{
			for (int j = 0; j < GameManager.idItemUpgrade.Count; j++)
			{
				if (GameManager.idItemUpgrade[j] == this.Items.ItemID)
				{
					this.imgTicked.SetActive(true);
					return;
				}
				else
				{
					this.imgTicked.SetActive(false);
				}
			}
		}
	}

	public void SetScale()
	{
		this.systemStar.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		this.systemStar.transform.localPosition = new Vector3(0f, -0.13f, 0f);
		this.spriteBG.scale = new Vector3(0.35f, 0.35f, 0.35f);
		this.spriteItem.scale = new Vector3(0.35f, 0.35f, 0.35f);
	}

	private void SetBg(int type)
	{
		// Tiers: types 0-10, 11-18, 19-26, and 27 upward.
		if (type < 11)
		{
			this.spriteBG.SetSprite("equipmentbg1");
		}
		else if (type < 19)
		{
			this.spriteBG.SetSprite("equipmentbg2");
		}
		else if (type < 27)
		{
			this.spriteBG.SetSprite("equipmentbg3");
		}
		else
		{
			this.spriteBG.SetSprite("equipmentbg4");
		}
	}
}
