/*
 * Shows a hero tile with level, name, frame and portrait, plus up to six equipped items placed
 * into the BG_Item slots. Start fills the item slots only for unlocked heroes (level above 0) and
 * hides every slot otherwise. SetItemInHeroesBag clears old tiles, reads the hero's bag from
 * DataController and adds a tile for each used slot.
 */
using System;
using UnityEngine;

public class HeroesItemController : MonoBehaviour
{
	public int idHr;

	public tk2dSprite spriteFrame;

	public tk2dSprite spriteHr;

	public tk2dTextMesh textMeshLevel;

	public tk2dTextMesh textMeshNameHero;

	public GameObject Item;

	public GameObject[] BG_Item;

	public GameObject battle;

	/// <summary>
	/// Holds one entry per bag slot, indexed the same as BG_Item, so BG_Item needs at least six
	/// entries.
	/// </summary>
	private ItemController[] item = new ItemController[6];

	private HeroesBag heroesBag;

	private string[] nameFrame = new string[]
	{
		"Herosbg1",
		"Herosbg2",
		"Herosbg3",
		"Herosbg4",
		"Herosbg5"
	};

	private void Start()
	{
		this.checkHeroes();
		if (GameManager.levelHero[this.idHr] > 0)
		{
			this.SetItemInHeroesBag();
		}
		else
		{
			this.SetItemWhenHeroesNotUnlock();
		}
	}

	private void SetItemWhenHeroesNotUnlock()
	{
		for (int i = 0; i < this.BG_Item.Length; i++)
		{
			this.BG_Item[i].SetActive(false);
		}
	}

	public void checkHeroes()
	{
		for (int i = 0; i < 4; i++)
		{
			if (this.idHr == GameManager.allHeroBattle[i])
			{
				this.battle.SetActive(true);
			}
		}
		if (GameManager.levelHero[this.idHr] >= 1)
		{
			this.textMeshLevel.text = GameManager.levelHero[this.idHr].ToString();
		}
		else
		{
			this.textMeshLevel.text = "1";
		}
		// Commit applies the text change to the tk2d mesh. Each text assignment here is followed
		// by one.
		this.textMeshLevel.Commit();
		this.textMeshNameHero.text = GameManager.nameHr[this.idHr];
		this.textMeshNameHero.Commit();
		this.spriteFrame.SetSprite(this.nameFrame[GameManager.levelStarHero[this.idHr] - 1]);
		this.spriteHr.SetSprite(GameManager.nameIconHr[this.idHr]);
	}

	/// <summary>
	/// Clearing first means a repeated call replaces the tiles instead of stacking them. An ID of
	/// -1 marks an empty bag slot, which gets no tile. For example, a bag holding items only in
	/// slots 1 and 4 creates exactly two tiles.
	/// </summary>
	public void SetItemInHeroesBag()
	{
		this.DeleteChildInObject();
		this.heroesBag = DataController.GetListBagByIDHero(this.idHr);
		if (this.heroesBag.IDItem1 != -1)
		{
			this.item[0] = DataController.GetListItemBagByID(this.heroesBag.IDItem1);
			this.InstanceItemBag(0);
		}
		if (this.heroesBag.IDItem2 != -1)
		{
			this.item[1] = DataController.GetListItemBagByID(this.heroesBag.IDItem2);
			this.InstanceItemBag(1);
		}
		if (this.heroesBag.IDItem3 != -1)
		{
			this.item[2] = DataController.GetListItemBagByID(this.heroesBag.IDItem3);
			this.InstanceItemBag(2);
		}
		if (this.heroesBag.IDItem4 != -1)
		{
			this.item[3] = DataController.GetListItemBagByID(this.heroesBag.IDItem4);
			this.InstanceItemBag(3);
		}
		if (this.heroesBag.IDItem5 != -1)
		{
			this.item[4] = DataController.GetListItemBagByID(this.heroesBag.IDItem5);
			this.InstanceItemBag(4);
		}
		if (this.heroesBag.IDItem6 != -1)
		{
			this.item[5] = DataController.GetListItemBagByID(this.heroesBag.IDItem6);
			this.InstanceItemBag(5);
		}
	}

	/// <summary>
	/// New tiles are parented to the chosen slot at its local origin with unit scale. Only slot 0
	/// keeps the prefab's own size; every other slot calls SetScale before the item data is set.
	/// </summary>
	private void InstanceItemBag(int id)
	{
		GameObject itemTile = UnityEngine.Object.Instantiate(this.Item);
		itemTile.transform.parent = this.BG_Item[id].transform;
		itemTile.transform.localPosition = Vector3.zero;
		itemTile.transform.localScale = Vector3.one;
		if (id != 0)
		{
			itemTile.GetComponent<InfoItemController>().SetScale();
		}
		itemTile.GetComponent<InfoItemController>().SetData(this.item[id]);
	}

	/// <summary>
	/// Only the first child of each slot is removed, which matches the one tile that
	/// InstanceItemBag places per slot.
	/// </summary>
	private void DeleteChildInObject()
	{
		for (int i = 0; i < this.BG_Item.Length; i++)
		{
			if (this.BG_Item[i].transform.childCount > 0)
			{
				UnityEngine.Object.Destroy(this.BG_Item[i].transform.GetChild(0).gameObject);
			}
		}
	}
}
