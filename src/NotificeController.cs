/*
 * Pops up a short warning: it rises one unit over half a second, scales to full size, then fades
 * out in red and destroys itself. The message is chosen by type, which must be set before Start
 * runs; unknown values show the network message.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class NotificeController : MonoBehaviour
{
	public tk2dTextMesh textmesh;

	public int type;

	private float alpha = 1f;

	private void Start()
	{
		base.transform.DOMoveY(base.transform.position.y + 1f, 0.5f).SetEase(Ease.Linear).OnComplete(ScaleObject);
		switch (type)
		{
		case 0:
			// Shows the next stage number, so a key_stage of 4 reads 5.
			textmesh.text = "You can upgrade your castle after passed " + (GameManager.key_stage + 1) + " level!";
			break;
		case 1:
			textmesh.text = "Upgrade your castle first!";
			break;
		case 2:
			textmesh.text = "Item less than 5";
			break;
		case 3:
			textmesh.text = "Not enough stars!";
			break;
		case 4:
			textmesh.text = "Max!";
			break;
		case 5:
			textmesh.text = "Not enough coins!";
			break;
		case 6:
			textmesh.text = "Not enough diamonds!";
			break;
		case 7:
			textmesh.text = "Not enough soul stones!";
			break;
		case 8:
			textmesh.text = "Upgrade your hero first!";
			break;
		case 9:
			textmesh.text = "Unlock this hero first!";
			break;
		case 10:
			textmesh.text = "Unlock after pass 5 level!";
			break;
		case 11:
			textmesh.text = "Unlock after pass 8 level!";
			break;
		case 12:
			textmesh.text = "Unlock after pass 10 levels!";
			break;
		case 13:
			textmesh.text = "Please coming tomorrow!";
			break;
		case 14:
			textmesh.text = "Upgrade Item failed!";
			break;
		default:
			textmesh.text = "Please check your network";
			break;
		}
		textmesh.Commit();
	}

	private void ScaleObject()
	{
		base.GetComponent<tk2dTextMesh>().DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear)
			.OnComplete(displaytextMesh)
			.SetDelay(0.1f);
	}

	private void displaytextMesh()
	{
		alpha -= 0.1f;
		// Rescheduled on every call; alpha drops 0.1 every tenth of a second, so the object is
		// gone after about a second.
		Invoke("displaytextMesh", 0.1f);
		// The color is forced to red, and only alpha changes between calls.
		textmesh.color = new Color(1f, 0f, 0f, alpha);
		if (alpha < 0f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
