using System;
using UnityEngine;

public class BagItemUpgradeController : MonoBehaviour
{
	public tk2dUIScrollableArea Scroll;

	private int count;

	private ItemController item;

	public GameObject ItemBagUpgrade;

	public GameObject _SystemUpItem;

	public Transform BG_ItemUpgrade;

	private void Start()
	{
		this.ShowItem();
	}

	/// <summary>
	/// Lists only unused bag items in a 4-column grid of 1.2-unit cells. The content gets the rows
	/// that the items fill, for example 5 items give (5+3)/4 = 2 rows = 2.4, and 4 items 1 row.
	/// </summary>
	private void ShowItem()
	{
		for (int i = 0; i < DataController.ItemBags.Count; i++)
		{
			if (DataController.ItemBags[i].isUse == 0)
			{
				this.InstanceItem(i);
			}
		}
		int rowCount = (this.count + 3) / 4;
		this.Scroll.ContentLength = 1.2f * rowCount;
	}

	/// <summary>
	/// The slot comes from count rather than idB, so skipped items leave no gaps. For example, slot
	/// 5 is column 1, row 1, at (1.8, -1.8).
	/// </summary>
	private void InstanceItem(int idB)
	{
		int column = this.count % 4;
		int row = this.count / 4;
		this.item = DataController.GetListItemBagByID(DataController.ItemBags[idB].ItemID);
		GameObject itemTile = UnityEngine.Object.Instantiate(this.ItemBagUpgrade);
		itemTile.transform.parent = this.BG_ItemUpgrade;
		itemTile.transform.localPosition = new Vector3(0.6f + 1.2f * column, -0.6f - 1.2f * row, 0f);
		itemTile.transform.localScale = Vector3.one;
		itemTile.GetComponent<InfoItemController>()._Info = base.gameObject;
		itemTile.GetComponent<InfoItemController>().SetData(this.item);
		this.count++;
	}

	private void OnclickOk()
	{
		AudioController.Instance.SoundButtonAll();
		this._SystemUpItem.GetComponent<SystemUpgradeItemController>().checkInstanceItemDedication();
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
