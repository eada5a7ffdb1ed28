/*
 * Chest shop panel: it pops in, offers two chests priced in diamonds, and cycles three hero
 * backgrounds every 3 seconds. During tutorial step 1 it places a pointer on the first chest and
 * opens it for free. Opening spawns a BonusChest told which chest and which panel it came from.
 * Closing shrinks the panel before destroying it and, at tutorial step 2, hands the tutorial on to
 * SelectMapController.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class SystemChestController : MonoBehaviour
{
	public GameObject board;

	public BoxCollider btnclose;

	public GameObject BGHero1;

	public GameObject BGHero2;

	public GameObject BGHero3;

	public GameObject curPage;

	public Transform pointOneTime;

	public Transform pointClose;

	/// <summary>
	/// Diamond price by chest index from IndexController: 180 for 0 and 1500 for 1.
	/// </summary>
	private int[] price = new int[2]
	{
		180,
		1500
	};

	/// <summary>
	/// Counts background changes; idHr % 3 picks which background leaves and which enters.
	/// </summary>
	private int idHr;

	private GameObject _tutorial;

	public GameObject _SelectMapCon;

	public GameObject Noti;

	private void Start()
	{
		board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(tutorial1);
		Invoke("ChangeBgHero", 3f);
	}

	private void tutorial1()
	{
		if (GameManager.Tutorial == 1)
		{
			_tutorial = UnityEngine.Object.Instantiate(Resources.Load("Tutorial")) as GameObject;
			_tutorial.transform.parent = base.transform;
			_tutorial.transform.position = new Vector3(pointOneTime.position.x, pointOneTime.position.y, -2f);
			_tutorial.GetComponent<TutorialController>().SetArrow(0);
			_tutorial.GetComponent<TutorialController>()._target = base.gameObject;
		}
	}

	public void tutorialClose()
	{
		_tutorial = UnityEngine.Object.Instantiate(Resources.Load("Tutorial")) as GameObject;
		_tutorial.transform.parent = base.transform;
		_tutorial.transform.position = new Vector3(pointClose.position.x, pointClose.position.y, -2f);
		_tutorial.GetComponent<TutorialController>().SetArrow(1);
		_tutorial.GetComponent<TutorialController>()._target = base.gameObject;
	}

	public void OnclickClose()
	{
		// Disabled at once, so a second click during the half-second shrink cannot start another
		// close.
		btnclose.enabled = false;
		board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
		if (GameManager.Tutorial == 2)
		{
			if (_tutorial != null)
			{
				UnityEngine.Object.Destroy(_tutorial);
			}
			_SelectMapCon.GetComponent<SelectMapController>().tutorial3();
		}
	}

	private void Delete()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void OnclickOpen(tk2dUIItem uiitem)
	{
		int index = uiitem.gameObject.GetComponent<IndexController>().index;
		checkChest(index);
	}

	public void checkChest(int idC)
	{
		// At tutorial step 1 the chest opens whatever the balance, and nothing is deducted.
		if (GameManager.totalDiamond >= price[idC] || GameManager.Tutorial == 1)
		{
			if (GameManager.Tutorial != 1)
			{
				GameManager.totalDiamond -= price[idC];
			}
			GameObject bonusChest = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("SelectMap/BonusChest"), base.transform.position, Quaternion.identity);
			bonusChest.GetComponent<BonusChestController>().systemChest = base.gameObject;
			bonusChest.GetComponent<BonusChestController>().numberItem = idC;
		}
		else
		{
			// Type 6 is the not-enough-diamonds message in NotificeController.
			ShowNotifice(6);
		}
		// The pointer is removed whether or not the chest opened.
		if (_tutorial != null)
		{
			UnityEngine.Object.Destroy(_tutorial);
		}
	}

	private void ShowNotifice(int _type)
	{
		// Spawned at this panel's x, with y 0 and z -4; type is set here, before the notice's
		// Start picks its text.
		UnityEngine.Object.Instantiate(Noti, new Vector3(base.transform.position.x, 0f, -4f), Quaternion.identity).GetComponent<NotificeController>().type = _type;
	}

	private void ChangeBgHero()
	{
		idHr++;
		// Example: idHr 1 slides BGHero1 out to x -7 and BGHero2 in to 0, idHr 2 swaps BGHero2 for
		// BGHero3, and idHr 3 swaps BGHero3 for BGHero1.
		if (idHr % 3 == 1)
		{
			BGHero1.transform.DOLocalMoveX(-7f, 0.5f).SetEase(Ease.Linear).OnComplete(SetPosBGHero);
			BGHero2.transform.DOLocalMoveX(0f, 0.5f).SetEase(Ease.Linear);
			curPage.transform.DOLocalMoveX(0f, 0.25f).SetEase(Ease.Linear);
		}
		else if (idHr % 3 == 2)
		{
			BGHero2.transform.DOLocalMoveX(-7f, 0.5f).SetEase(Ease.Linear).OnComplete(SetPosBGHero);
			BGHero3.transform.DOLocalMoveX(0f, 0.5f).SetEase(Ease.Linear);
			curPage.transform.DOLocalMoveX(0.2f, 0.25f).SetEase(Ease.Linear);
		}
		else
		{
			BGHero3.transform.DOLocalMoveX(-7f, 0.5f).SetEase(Ease.Linear).OnComplete(SetPosBGHero);
			BGHero1.transform.DOLocalMoveX(0f, 0.5f).SetEase(Ease.Linear);
			curPage.transform.DOLocalMoveX(-0.2f, 0.25f).SetEase(Ease.Linear);
		}
		// Re-arms itself, so the cycle runs until the object is destroyed.
		Invoke("ChangeBgHero", 3f);
	}

	private void SetPosBGHero()
	{
		// Runs when the outgoing tween ends and parks the background that enters next at x 7:
		// BGHero3 after idHr 1, BGHero1 after 2, and BGHero2 after 3.
		switch (idHr % 3)
		{
		case 0:
			BGHero2.transform.localPosition = new Vector3(7f, 0f, 0f);
			break;
		case 1:
			BGHero3.transform.localPosition = new Vector3(7f, 0f, 0f);
			break;
		case 2:
			BGHero1.transform.localPosition = new Vector3(7f, 0f, 0f);
			break;
		}
	}
}
