/*
 * Displays a dropped equipment item. When typeItemDrop is 0, it also rolls the item on Start, puts
 * it in the bag and records it in GameManager.idItemDrop; SetInfoItemDropShow only redraws a given
 * type.
 */
using System;
using UnityEngine;

public class ItemDrop : MonoBehaviour
{
	public int typeItemDrop;

	public int type;

	private ItemController ItemsDrop;

	public tk2dSprite spriteItem;

	public tk2dSprite spriteBG;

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

	private void Start()
	{
		// Other values of typeItemDrop leave the tile blank until SetInfoItemDropShow is called.
		if (this.typeItemDrop == 0)
		{
			this.SetData();
		}
	}

	private void SetData()
	{
		// type picks a band of eight item types, end excluded: 2 gives 11..18, 3 gives 19..26 and
		// 4 gives 27..34.
		int firstType = 11 + (this.type - 2) * 8;
		int endType = 11 + (this.type - 1) * 8;
		int itemType = UnityEngine.Random.Range(firstType, endType);
		this.ItemsDrop = DataController.GetInfoItemByType(itemType);
		// The new item takes countListItem as its id, and the counter is advanced right after, so
		// the next item created this way gets the following number.
		ItemController item = ItemController.Create(GameManager.countListItem, itemType, 1, 0);
		GameManager.countListItem++;
		DataController.ItemBags.Add(item);
		GameManager.idItemDrop.Add(itemType);
		this.spriteItem.SetSprite(this.nameSpriteWeapon[this.ItemsDrop.TypeOfItem]);
		this.SetBg(this.ItemsDrop.TypeOfItem);
	}

	public void SetInfoItemDropShow(int type)
	{
		this.spriteItem.SetSprite(this.nameSpriteWeapon[type]);
		this.SetBg(type);
	}

	private void SetBg(int type)
	{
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
