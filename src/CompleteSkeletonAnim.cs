/*
 * Applies a skill effect's area damage to every enemy in GameManager.AllEnemy within a radius that
 * depends on type. Type 6 hits three times on a timer, type 3 hits once when it starts, and types
 * 4, 5, 7 and 9 hit when the animation raises an event. The object removes itself when its
 * animation completes, for every type except 6, which never subscribes.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;

public class CompleteSkeletonAnim : MonoBehaviour
{
	public int type;

	public int damage;

	public int dmgReduce;

	private int count;

	public bool isCrit;

	public float armorPene;

	public float maxCritRate;

	public SkeletonAnimation skeleton;

	private float distance;

	private void Start()
	{
		if (this.type != 6)
		{
			this.skeleton.state.Complete += new Spine.AnimationState.TrackEntryDelegate(this.AnimComplete);
			this.skeleton.state.Event += new Spine.AnimationState.TrackEntryEventDelegate(this.ActiveSkill);
			if (this.type == 3)
			{
				this.KillEnemyInRegion(2f);
			}
		}
		else
		{
			this.FirePanda();
		}
	}

	private void FirePanda()
	{
		// count starts at 0, so hits land at 0, 0.15 and 0.3 seconds. The fourth call finds count
		// at 3 and stops rescheduling.
		if (this.count < 3)
		{
			this.count++;
			this.KillEnemyInRegion(2.2f);
			base.Invoke("FirePanda", 0.15f);
		}
		else
		{
			base.CancelInvoke("FirePanda");
		}
	}

	private void AnimComplete(TrackEntry entry)
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void ActiveSkill(TrackEntry entry, Spine.Event e)
	{
		if (this.type == 4)
		{
			this.KillEnemyInRegion(2.5f);
		}
		else if (this.type == 5)
		{
			this.KillEnemyInRegion(2.5f);
		}
		else if (this.type == 7)
		{
			this.KillEnemyInRegion(4.5f);
		}
		else if (this.type == 9)
		{
			this.KillEnemyInRegion(2.5f);
		}
	}

	private void KillEnemyInRegion(float distanceAttack)
	{
		for (int i = 0; i < GameManager.AllEnemy.Count; i++)
		{
			// Crit is rolled again for each enemy for all types but 3, which keeps the isCrit
			// value it was given.
			if (this.type != 3)
			{
				this.randomCrit();
			}
			this.distance = Vector3.Distance(base.transform.position, GameManager.AllEnemy[i].transform.position);
			// The test is strict, so an enemy exactly at the radius is missed.
			if (this.distance < distanceAttack)
			{
				GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().get_hit(this.damage, this.isCrit, this.dmgReduce, this.armorPene);
				if (this.type == 3)
				{
					GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Sock(3f);
				}
				else if (this.type == 5)
				{
					GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Sock(4f);
				}
				else if (this.type == 7)
				{
					GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Slow(3f, 5);
				}
				else if (this.type == 9)
				{
					GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Repel();
				}
			}
		}
	}

	private void randomCrit()
	{
		// maxCritRate is a percentage: at 25, rolls in [0, 25) crit, about one hit in four.
		if (UnityEngine.Random.Range(0f, 100f) < this.maxCritRate)
		{
			this.isCrit = true;
		}
		else
		{
			this.isCrit = false;
		}
	}
}
