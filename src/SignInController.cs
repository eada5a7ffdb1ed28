/*
 * Daily sign-in board of up to 14 rewards, tracked in GameManager.BonusSignIn: a value above 0
 * means the day was reached, and 2 means it was claimed. Start counts the reached days to find
 * today's slot, moves the Selected marker there and ticks claimed slots. OnclickReceive grants
 * that slot's reward, marks it 2 and greys out the button through SetBonus.
 */
using System;
using UnityEngine;

public class SignInController : MonoBehaviour
{
	public GameObject btnReceive;

	public tk2dTextMesh textMeshbtnReceive;

	public Transform[] posBonus;

	public GameObject[] imgReceived;

	public GameObject Selected;

	private int countPos;

	private void Start()
	{
		// countPos ends one below the number of positive entries; for example, {2, 2, 1, 0, ...}
		// gives 2, the third day.
		countPos = -1;
		int i = 0;
		while (i < GameManager.BonusSignIn.Length)
		{
			if (GameManager.BonusSignIn[i] > 0)
			{
				if (GameManager.BonusSignIn[i] == 2)
				{
					imgReceived[i].SetActive(true);
				}
				countPos++;
			}
			i++;
		}
		Selected.transform.position = posBonus[countPos].position;
		SetBonus();
	}

	private void SetBonus()
	{
		// Only a claimed day changes the button; an unclaimed day keeps whatever the scene set.
		if (GameManager.BonusSignIn[countPos] == 2)
		{
			btnReceive.GetComponent<BoxCollider>().enabled = false;
			btnReceive.GetComponent<tk2dSprite>().SetSprite("yilingbut");
			imgReceived[countPos].SetActive(true);
			textMeshbtnReceive.text = "Received";
		}
	}

	private void OnclickReceive()
	{
		// Hero days unlock the hero at a set star level if it is not owned, or else give 7 soul
		// stones per star; day 2 gives hero 7 at 2 stars or 14 stones. Slots past 13 give nothing
		// but are still marked claimed.
		switch (countPos)
		{
		case 0:
			GameManager.totalCoin += 5000;
			break;
		case 1:
			GameManager.totalCoin += 20000;
			break;
		case 2:
			if (GameManager.levelHero[7] == 0)
			{
				GameManager.levelHero[7] = 1;
				GameManager.levelStarHero[7] = 2;
			}
			else
			{
				GameManager.soulStone[7] += 14;
			}
			break;
		case 3:
			GameManager.totalDiamond += 200;
			break;
		case 4:
			GameManager.totalDiamond += 300;
			break;
		case 5:
			GameManager.totalCoin += 50000;
			break;
		case 6:
			if (GameManager.levelHero[4] == 0)
			{
				GameManager.levelHero[4] = 1;
				GameManager.levelStarHero[4] = 3;
			}
			else
			{
				GameManager.soulStone[4] += 21;
			}
			break;
		case 7:
			GameManager.totalCoin += 100000;
			break;
		case 8:
			GameManager.totalDiamond += 500;
			break;
		case 9:
			GameManager.totalCoin += 300000;
			break;
		case 10:
			if (GameManager.levelHero[9] == 0)
			{
				GameManager.levelHero[9] = 1;
				GameManager.levelStarHero[9] = 4;
			}
			else
			{
				GameManager.soulStone[9] += 28;
			}
			break;
		case 11:
			GameManager.totalCoin += 500000;
			break;
		case 12:
			GameManager.totalDiamond += 1000;
			break;
		case 13:
			if (GameManager.levelHero[6] == 0)
			{
				GameManager.levelHero[6] = 1;
				GameManager.levelStarHero[6] = 5;
			}
			else
			{
				GameManager.soulStone[6] += 35;
			}
			break;
		}
		// OnclickReceive itself does not check for a claimed day; marking 2 before SetBonus
		// disables the button, which stops a second claim.
		GameManager.BonusSignIn[countPos] = 2;
		SetBonus();
	}

	private void OnclickClose()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
