/*
 * A free reward chest. After its one-shot opening animation ends, it loops an idle animation and
 * adds six equipment tiles, rolled here and handed to ItemGet, which puts each one into the bag.
 */
using System;
using System.Collections;
using Spine.Unity;
using UnityEngine;

public class BonusGetItemController : MonoBehaviour
{
	public SkeletonAnimation skeletonChest;

	private int randomType;

	private GameObject item;

	public GameObject ItemGet;

	public BoxCollider box;

	public Transform Point;

	private void Start()
	{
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

	private void AnimComplete(Spine.TrackEntry entry)
	{
		// Only the end of the one-shot "attack" triggers the spawn; completions of the looping
		// "attack2" are ignored.
		if (entry.animation.name != "attack2")
		{
			if (this.skeletonChest.AnimationName != "attack2")
			{
				this.skeletonChest.state.SetAnimation(0, "attack2", true);
			}
			base.StartCoroutine(this.InstanceItemBonusSLL());
		}
	}

	private IEnumerator InstanceItemBonusSLL()
	{
		for (int i = 0; i < 6; i++)
		{
			yield return new WaitForSeconds(0.15f);
			this.RandomAll();
			this.item = UnityEngine.Object.Instantiate(this.ItemGet);
			this.item.transform.parent = this.Point.transform;
			this.item.GetComponent<ItemGet>().type = this.randomType;
			// Two rows of three, 2 apart: x = -2, 0, 2 at y 0.9 for i 0..2, and the same x values
			// at y -0.9 for i 3..5.
			if (i < 3)
			{
				this.item.transform.localPosition = new Vector3(-2f + 2f * i, 0.9f, 0f);
			}
			else
			{
				this.item.transform.localPosition = new Vector3(-2f + 2f * (i - 3), -0.9f, 0f);
			}
		}
		this.Point.gameObject.GetComponent<BoxCollider>().enabled = true;
		yield break;
	}

	public void OnclickOK()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void RandomAll()
	{
		// 30% of tiles get a type in 0..10 and 70% a type in 11..18, since integer Range excludes
		// its upper bound. These match the first two background tiers in ItemGet.SetBg.
		if (UnityEngine.Random.Range(0, 100) < 30)
		{
			this.randomType = UnityEngine.Random.Range(0, 11);
		}
		else
		{
			this.randomType = UnityEngine.Random.Range(11, 19);
		}
	}
}
