/*
 * Floating number that rises by a random 0.6..1.2 units over one second and then destroys itself.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class TextMeshController : MonoBehaviour
{
	public int type;

	public int numberTextMesh;

	public tk2dTextMesh textMesh;

	public bool isCrit;

	private void Start()
	{
		// Type 0 prefixes "+", type 1 prefixes "-", and any other type leaves the prefab's text
		// unchanged before Commit.
		if (this.type == 0)
		{
			this.textMesh.text = "+" + this.numberTextMesh.ToString();
		}
		else if (this.type == 1)
		{
			this.textMesh.text = "-" + this.numberTextMesh.ToString();
		}
		this.textMesh.Commit();
		base.transform.DOMoveY(base.transform.position.y + UnityEngine.Random.Range(0.6f, 1.2f), 1f, false).SetEase(Ease.Linear).OnComplete(new TweenCallback(this.CompleteWay));
	}

	private void CompleteWay()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
