/*
 * Adds one equipment item of the given type to DataController.ItemBags when it starts, and shows
 * its name, sprite and tier background. type must be set before Start runs, as
 * BonusGetItemController does.
 */
using UnityEngine;

public class ItemGet : MonoBehaviour
{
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

	public int type;

	public int color;

	public tk2dTextMesh textMesh;

	public tk2dSprite spriteItem;

	public tk2dSprite spriteBG;

	private ItemController ItemGets;

	private void Start()
	{
		this.SetItemBonus();
	}

	private void SetItemBonus()
	{
		// The display reads TypeOfItem from the looked-up item, while the bag entry is created
		// from type directly.
		this.ItemGets = DataController.GetInfoItemByType(this.type);
		ItemController item = ItemController.Create(GameManager.countListItem, this.type, 1, 0);
		// Advanced right after use, so the next created item takes the following id.
		GameManager.countListItem++;
		DataController.ItemBags.Add(item);
		this.textMesh.text = GameManager.nameWeapon[this.ItemGets.TypeOfItem];
		this.spriteItem.SetSprite(this.nameSpriteWeapon[this.ItemGets.TypeOfItem]);
		this.SetBg(this.ItemGets.TypeOfItem);
	}

	private void SetBg(int type)
	{
		// Tiers by type: 0-10, 11-18, 19-26, then 27 and above.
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
