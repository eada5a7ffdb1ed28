/*
 * Shows a message in a tk2d text mesh, committing it so the new text is drawn, and destroys its
 * own object on close.
 */
using System;
using UnityEngine;

public class MessagePopup : MonoBehaviour
{
	[SerializeField]
	private tk2dTextMesh txtMessage;

	public void SetMessage(string mess)
	{
		txtMessage.text = mess;
		txtMessage.Commit();
	}

	public void OnClose()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
