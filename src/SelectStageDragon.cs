/*
 * Dragon stage menu: shows the next stage to play, lets the player pay diamonds to send the dragon
 * stages back to the first one, and starts a dragon run through the loading scene. At stage 100
 * and beyond it shows Max and disables the upgrade button.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectStageDragon : MonoBehaviour
{
	public tk2dTextMesh textMeshLevel;

	public GameObject btnUpgrade;

	public tk2dTextMesh txtCostReset;

	private void Start()
	{
		if (GameManager.key_stageDragon < 100)
		{
			textMeshLevel.text = "Stage " + (GameManager.key_stageDragon + 1);
			btnUpgrade.GetComponent<tk2dSprite>().SetSprite("anniu");
			btnUpgrade.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			textMeshLevel.text = "Max";
			btnUpgrade.GetComponent<tk2dSprite>().SetSprite("yilingbut");
			btnUpgrade.GetComponent<BoxCollider>().enabled = false;
		}
		// The reset cost grows by 50 for each earlier reset; after two resets it is 100 + 2*50 =
		// 200.
		txtCostReset.text = string.Empty + (100 + GameManager.countResetDragon * 50);
	}

	private void Update()
	{
		// Redrawn every frame, so the label follows countResetDragon however it changes.
		txtCostReset.text = string.Empty + (100 + GameManager.countResetDragon * 50);
	}

	public void OnclickClose()
	{
		AudioController.Instance.SoundButtonAll();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void OnClickResetDragon()
	{
		if (GameManager.totalDiamond >= 100 + GameManager.countResetDragon * 50)
		{
			// The cost is taken before countResetDragon rises, so the player pays the price that
			// was shown.
			GameManager.totalDiamond -= 100 + GameManager.countResetDragon * 50;
			GameManager.countResetDragon++;
			GameManager.key_stageDragon = 0;
			textMeshLevel.text = "Stage " + (GameManager.key_stageDragon + 1);
			btnUpgrade.GetComponent<tk2dSprite>().SetSprite("anniu");
			btnUpgrade.GetComponent<BoxCollider>().enabled = true;
			DialogManager.ShowMessageDialog("Dragon stages reset successful!!!");
		}
		else
		{
			DialogManager.ShowMessageDialog("Not enough diamond!!!");
		}
	}

	private void OnclickStart()
	{
		AudioController.Instance.SoundButtonAll();
		GameManager.isDragon = true;
		// isDragon and stage are set before LoadScene, so they are in place when the next scene
		// starts.
		GameManager.stage = GameManager.key_stageDragon;
		SceneManager.LoadScene("LoadingGamePlay");
	}
}
