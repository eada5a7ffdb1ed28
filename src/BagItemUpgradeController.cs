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
		int num = (this.count + 3) / 4;
		this.Scroll.ContentLength = 1.2f * (float)num;
	}

	/// <summary>
	/// The slot comes from count rather than idB, so skipped items leave no gaps. For example, slot
	/// 5 is column 1, row 1, at (1.8, -1.8).
	/// </summary>
	private void InstanceItem(int idB)
	{
		int num = this.count % 4;
		int num2 = this.count / 4;
		this.item = DataController.GetListItemBagByID(DataController.ItemBags[idB].ItemID);
		GameObject gameObject = UnityEngine.Object.Instantiate(this.ItemBagUpgrade) as GameObject;
		gameObject.transform.parent = this.BG_ItemUpgrade;
		gameObject.transform.localPosition = new Vector3(0.6f + 1.2f * (float)num, -0.6f - 1.2f * (float)num2, 0f);
		gameObject.transform.localScale = Vector3.one;
		gameObject.GetComponent<InfoItemController>()._Info = base.gameObject;
		gameObject.GetComponent<InfoItemController>().SetData(this.item);
		this.count++;
	}

	private void OnclickOk()
	{
		AudioController.Instance.SoundButtonAll();
		this._SystemUpItem.GetComponent<SystemUpgradeItemController>().checkInstanceItemDedication();
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
