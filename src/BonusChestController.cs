/*
 * Runs a paid bonus chest. The chest plays its opening animation once, then loops an idle one and
 * lays out either one reward tile or ten, depending on numberItem. This controller rolls each
 * tile's type and color, and the tile's own Start then grants the reward. Buying again for 180 or
 * 1500 diamonds clears the tiles and replays the opening, which leads back to the same spawn path.
 * With too few diamonds, a notice is shown and the chest closes. Tutorial steps 1 and 10 force a
 * fixed hero tile.
 */
using System;
using System.Collections;
using Spine;
using Spine.Unity;
using UnityEngine;

public class BonusChestController : MonoBehaviour
{
	public SkeletonAnimation skeletonChest;

	public int numberItem;

	private int randomType;

	private int randomColor;

	public GameObject Btn;

	private GameObject itemBN;

	public GameObject ItemBonus;

	public GameObject systemChest;

	public BoxCollider box;

	public Transform Point;

	public tk2dTextMesh textMeshPrice;

	public tk2dTextMesh textMeshBtn;

	private GameObject _tutorial;

	public GameObject Noti;

	private void Start()
	{
		// Subscribing before the first animation starts makes sure the end of "attack" reaches
		// AnimComplete, and AnimComplete is what spawns the tiles.
		this.skeletonChest.state.Complete += new Spine.AnimationState.TrackEntryDelegate(this.AnimComplete);
		this.CompleteAnimChest();
	}

	private void CompleteAnimChest()
	{
		if (this.skeletonChest.AnimationName != "attack")
		{
			this.skeletonChest.state.SetAnimation(0, "attack", false);
		}
	}

	private void AnimComplete(TrackEntry entry)
	{
		// "attack2" loops, so this check ignores its own completions; only the end of the one-shot
		// "attack" leads to a spawn. After a purchase the track holds "attack2", so
		// CompleteAnimChest replays the opening.
		if (entry.animation.name != "attack2")
		{
			if (this.skeletonChest.AnimationName != "attack2")
			{
				this.skeletonChest.state.SetAnimation(0, "attack2", true);
			}
			if (this.numberItem == 0)
			{
				this.InstanceItemOne();
			}
			else
			{
				base.StartCoroutine(this.InstanceItemBonusSLL());
			}
		}
	}

	private void InstanceItemOne()
	{
		this.Btn.SetActive(true);
		this.textMeshPrice.text = "180";
		this.textMeshPrice.Commit();
		this.textMeshBtn.text = "One Time";
		this.textMeshBtn.Commit();
		if (GameManager.Tutorial != 1 && GameManager.Tutorial != 10)
		{
			this.RandomAll();
		}
		else if (GameManager.Tutorial == 10)
		{
			this.RandomRylai();
		}
		else
		{
			this.RandomZeus();
		}
		// type and color are set right after instantiation, before the tile's Start runs and reads
		// them.
		this.itemBN = UnityEngine.Object.Instantiate<GameObject>(this.ItemBonus);
		this.itemBN.transform.parent = this.Point.transform;
		this.itemBN.GetComponent<ItemBonus>().type = this.randomType;
		this.itemBN.GetComponent<ItemBonus>().color = this.randomColor;
		this.itemBN.transform.localPosition = Vector3.zero;
		this.Point.gameObject.GetComponent<BoxCollider>().enabled = true;
	}

	private void RandomZeus()
	{
		this.randomType = 2;
		this.randomColor = 0;
		// Moving the tutorial to step 2 here means the tile's ItemBonus sees step 2 and gives the
		// hero at index 1. OnclickOK also checks for this step.
		GameManager.Tutorial = 2;
		this.tutorialClose();
	}

	private void RandomRylai()
	{
		this.randomType = 2;
		this.randomColor = 0;
	}

	private void tutorialClose()
	{
		this._tutorial = (UnityEngine.Object.Instantiate(Resources.Load("Tutorial")) as GameObject);
		this._tutorial.transform.parent = base.transform;
		this._tutorial.transform.position = new Vector3(0f, -0.3f, -2f);
		this._tutorial.GetComponent<TutorialController>().SetArrow(0);
		this._tutorial.GetComponent<TutorialController>()._target = base.gameObject;
	}

	private IEnumerator InstanceItemBonusSLL()
	{
		for (int i = 0; i < 10; i++)
		{
			// The wait comes before each spawn, so the tenth tile appears about 1.5 seconds after
			// the opening ends.
			yield return new WaitForSeconds(0.15f);
			this.RandomAll();
			this.itemBN = UnityEngine.Object.Instantiate<GameObject>(this.ItemBonus);
			this.itemBN.transform.parent = this.Point.transform;
			this.itemBN.GetComponent<ItemBonus>().type = this.randomType;
			this.itemBN.GetComponent<ItemBonus>().color = this.randomColor;
			// Ten tiles sit in two rows of five, 1.5 apart. For i = 0..4, x = -3, -1.5, 0, 1.5, 3
			// at y 0.9, and i = 5..9 repeats those x values at y -0.9.
			if (i < 5)
			{
				this.itemBN.transform.localPosition = new Vector3(-3f + 1.5f * i, 0.9f, 0f);
			}
			else
			{
				this.itemBN.transform.localPosition = new Vector3(-3f + 1.5f * (i - 5), -0.9f, 0f);
			}
		}
		this.Btn.SetActive(true);
		this.textMeshPrice.text = "1500";
		this.textMeshPrice.Commit();
		this.textMeshBtn.text = "Ten Times";
		this.textMeshBtn.Commit();
		this.Point.gameObject.GetComponent<BoxCollider>().enabled = true;
		yield break;
	}

	public void OnclickOK()
	{
		if (GameManager.Tutorial == 2)
		{
			this.systemChest.GetComponent<SystemChestController>().tutorialClose();
			if (this._tutorial != null)
			{
				UnityEngine.Object.Destroy(this._tutorial);
			}
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void RandomAll()
	{
		// Range(0, 100) yields 0..99, so type is 0 for 60% of rolls, 2 for 30% (rolls 60-89) and 1
		// for 10%. A roll of 75 gives 2.
		int typeRoll = UnityEngine.Random.Range(0, 100);
		if (typeRoll < 60)
		{
			this.randomType = 0;
		}
		else if (typeRoll < 90)
		{
			this.randomType = 2;
		}
		else
		{
			this.randomType = 1;
		}
		// Color is drawn separately: 0 for 60% of rolls, 1 for 20% (rolls 60-79) and 2 for 20%.
		int colorRoll = UnityEngine.Random.Range(0, 100);
		if (colorRoll < 60)
		{
			this.randomColor = 0;
		}
		else if (colorRoll < 80)
		{
			this.randomColor = 1;
		}
		else
		{
			this.randomColor = 2;
		}
	}

	private void OnclickBtn()
	{
		if (this.numberItem == 0)
		{
			// Diamonds are deducted before the next reward is rolled. The replayed opening ends in
			// AnimComplete, which spawns and grants the new tile.
			if (GameManager.totalDiamond >= 180)
			{
				GameManager.totalDiamond -= 180;
				UnityEngine.Object.Destroy(this.Point.GetChild(0).gameObject);
				this.Btn.SetActive(false);
				this.Point.gameObject.GetComponent<BoxCollider>().enabled = false;
				this.CompleteAnimChest();
			}
			else
			{
				this.ShowNotifice(6);
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
		else if (GameManager.totalDiamond >= 1500)
		{
			GameManager.totalDiamond -= 1500;
			// Destroy takes effect at the end of the frame, so indices 0..9 still point at the ten
			// tiles throughout this loop.
			for (int i = 0; i < 10; i++)
			{
				UnityEngine.Object.Destroy(this.Point.GetChild(i).gameObject);
			}
			this.Btn.SetActive(false);
			this.Point.gameObject.GetComponent<BoxCollider>().enabled = false;
			this.CompleteAnimChest();
		}
		else
		{
			this.ShowNotifice(6);
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void ShowNotifice(int _type)
	{
		GameObject notice = UnityEngine.Object.Instantiate(this.Noti, new Vector3(base.transform.position.x, 0f, -4f), Quaternion.identity);
		notice.GetComponent<NotificeController>().type = _type;
	}
}
