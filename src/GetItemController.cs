/*
 * Popup whose board grows from 0.1 to full scale on open and shrinks back before destroying itself
 * on close. Its get-item action spends 3000 diamonds to spawn a bonus prefab, or shows
 * notification type 6 when the balance is short.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class GetItemController : MonoBehaviour
{
	public GameObject board;

	public BoxCollider btnclose;

	private GameObject _tutorial;

	public GameObject _SelectMapCon;

	public GameObject Noti;

	private void Start()
	{
		this.board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		this.board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
	}

	public void OnclickClose()
	{
		// The close collider is switched off first so that a second tap cannot start another
		// shrink tween before Delete runs.
		this.btnclose.enabled = false;
		this.board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(new TweenCallback(this.Delete));
	}

	private void Delete()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void OnclickGetItem()
	{
		if (GameManager.totalDiamond >= 3000)
		{
			// The balance must be at least 3000, so it never goes negative here.
			GameManager.totalDiamond -= 3000;
			UnityEngine.Object.Instantiate(Resources.Load("SelectMap/BonusGetItem"), base.transform.position, Quaternion.identity);
			return;
		}
		this.ShowNotifice(6);
	}

	private void ShowNotifice(int _type)
	{
		UnityEngine.Object.Instantiate(this.Noti, new Vector3(base.transform.position.x, 0f, -4f), Quaternion.identity).GetComponent<NotificeController>().type = _type;
	}
}
