/*
 * Popup panel for upgrading totems with diamonds. Start scales the board in from 0.1, highlights
 * the selected totem and fills in its texts. Clicking a totem sets idTt from its IndexController
 * and refreshes the panel. The upgrade button charges the price cached by SetTotem and raises
 * GameManager.levelTotem. Closing scales the board out and destroys the panel when the tween
 * completes.
 */
using DG.Tweening;
using UnityEngine;

public class SystemTotemController : MonoBehaviour
{
	public GameObject board;

	public BoxCollider btnclose;

	public GameObject Selected;

	public Transform[] posTotem;

	public tk2dTextMesh textMeshDesTotem;

	public tk2dTextMesh[] textMeshLevelTotem;

	public tk2dTextMesh textMeshPrice;

	/// <summary>
	/// Index into posTotem, destotem, GameManager.levelTotem and GameManager.InfoTotem. It starts
	/// at 0, so the first totem is selected when the panel opens.
	/// </summary>
	private int idTt;

	/// <summary>
	/// Written by SetTotem and read by OnclickUpgradeTotem, so SetTotem must run for the current
	/// idTt before an upgrade is charged.
	/// </summary>
	private int price;

	private string[] destotem = new string[6]
	{
		"MP increased by ",
		"The speed of castle and heroes increased by ",
		"Gold dropoed increased by ",
		"Attack of castle and heroes increased by ",
		"Armor of castle increased by ",
		"Armor penetration of castle and crit chance of heroes increased by "
	};

	public GameObject Noti;

	// Start is called before the first frame update
	private void Start()
	{
		board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
		Setselected();
		SetTotem();
	}

	private void OnclickTotem(tk2dUIItem uiitem)
	{
		AudioController.Instance.SoundButtonAll();
		idTt = uiitem.gameObject.GetComponent<IndexController>().index;
		Setselected();
		SetTotem();
	}

	private void Setselected()
	{
		// Moving the highlight under the chosen slot and resetting its local transform centres it
		// on that totem.
		Selected.transform.parent = posTotem[idTt];
		Selected.transform.localPosition = Vector3.zero;
		Selected.transform.localScale = Vector3.one;
	}

	public void SetTotem()
	{
		if (GameManager.levelTotem[idTt] < 5)
		{
			// The cost is 50 times the current level, so a level-3 totem costs 150 diamonds. Level
			// 5 is the cap.
			price = 50 * GameManager.levelTotem[idTt];
			textMeshPrice.text = price.ToString();
		}
		else
		{
			textMeshPrice.text = "Max level";
		}
		textMeshPrice.ToString();
		for (int i = 0; i < textMeshLevelTotem.Length; i++)
		{
			textMeshLevelTotem[i].text = "Lv:" + GameManager.levelTotem[i];
			textMeshLevelTotem[i].Commit();
		}
		// InfoTotem is read at level minus one, so a level-1 totem shows element 0 followed by
		// "%".
		textMeshDesTotem.text = destotem[idTt] + GameManager.InfoTotem[idTt][GameManager.levelTotem[idTt] - 1] + "%";
		textMeshDesTotem.Commit();
	}

	public void OnclickClose()
	{
		AudioController.Instance.SoundButtonAll();
		// Disabling the button stops repeated clicks during the 0.5 s tween from starting another
		// close.
		btnclose.enabled = false;
		board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
	}

	private void Delete()
	{
		Object.Destroy(base.gameObject);
	}

	private void OnclickUpgradeTotem()
	{
		AudioController.Instance.SoundButtonAll();
		// At level 5 the click only plays the button sound.
		if (GameManager.levelTotem[idTt] < 5)
		{
			if (GameManager.totalDiamond >= price)
			{
				AudioController.Instance.SoundSuccess();
				GameManager.totalDiamond -= price;
				GameManager.levelTotem[idTt]++;
				SetTotem();
			}
			else
			{
				// Type 6 is the same notice the item upgrade panel shows when diamonds run short.
				ShowNotifice(6);
			}
		}
	}

	private void ShowNotifice(int _type)
	{
		Object.Instantiate(Noti, new Vector3(0f, 0f, -4f), Quaternion.identity).GetComponent<NotificeController>().type = _type;
	}
}
