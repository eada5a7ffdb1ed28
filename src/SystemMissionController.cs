/*
 * Mission popup that scales its board in on open and out before being destroyed on close.
 * InstanceReward spawns a floating text with the reward amount and starts a coroutine that throws
 * 15 reward sprites upward. Type 1 turns both the text and the sprites into diamond styling.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;

public class SystemMissionController : MonoBehaviour
{
	public GameObject board;

	public BoxCollider btnclose;

	public GameObject _SelectMapCon;

	public GameObject bnsReward;

	public GameObject textMeshReward;

	private int _typebns;

	private void Start()
	{
		this.board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		this.board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
	}

	public void OnclickClose()
	{
	    AudioController.Instance.SoundButtonAll();
		// Disabling the close collider keeps a second tap from restarting the shrink tween before
		// Delete runs.
		this.btnclose.enabled = false;
		this.board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(new TweenCallback(this.Delete));
	}

	private void Delete()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void SetPointRed()
	{
		this._SelectMapCon.GetComponent<SelectMapController>().SetPointRedMission();
	}

	/// <summary>
	/// The type is stored in a field because the coroutine started below reads it after this call
	/// returns.
	/// </summary>
	public void InstanceReward(int type, int bonus)
	{
		this._typebns = type;
		GameObject rewardText = UnityEngine.Object.Instantiate(this.textMeshReward, new Vector3(base.transform.position.x, 0f, 0f), Quaternion.identity);
		rewardText.GetComponent<TextMeshController>().numberTextMesh = bonus;
		if (this._typebns == 1)
		{
			// The color is cyan (red 0, green 1, blue 1).
			rewardText.GetComponent<tk2dTextMesh>().color = new Color(0f, 1f, 1f, 1f);
		}
		base.StartCoroutine(this.InstanceDrop());
	}

	private IEnumerator InstanceDrop()
	{
        int i = 0;
		while (i < 15)
		{

			// Each sprite spawns at this object's x with y 0. Types other than 1 keep the prefab's
			// default sprite.
			GameObject rewardInstance = UnityEngine.Object.Instantiate(this.bnsReward, new Vector3(base.transform.position.x, 0f, 0f), Quaternion.identity);
			if (this._typebns == 1)
			{
				rewardInstance.GetComponent<tk2dSprite>().SetSprite("diamond");
			}
            // The launch force is the random vector times 420. That gives an x of -252..252 and a
            // y of 630..840, so every sprite leaves upward with some sideways spread.
            rewardInstance.GetComponent<Rigidbody2D>().AddForce(new Vector2(UnityEngine.Random.Range(-0.6f, 0.6f), UnityEngine.Random.Range(1.5f, 2f)) * 420f);
			// The 0.005 s wait is shorter than most frames, so in practice about one sprite spawns
			// per frame.
			yield return new WaitForSeconds(0.005f);
			i++;
		}
		yield break;
	}
}
