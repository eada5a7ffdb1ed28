/*
 * Drives two month-card buttons: each shows a price until bought, then turns into a daily claim
 * button for diamonds during the card's 30-day window. SetMonthCard picks each button's sprite,
 * collider and label from GameManager's purchase day and last claim day. OnclickBtnBuy either pays
 * out the day's diamonds or starts an in-app purchase, then redraws the buttons.
 */
using System;
using UnityEngine;

public class MonthCardController : MonoBehaviour
{
	private string[] priceMonthCard = new string[2]
	{
		"4.99$",
		"9.99$"
	};

	public GameObject[] btnBuy;

	public tk2dTextMesh[] textMeshBuy;

	private void Start()
	{
		SetMonthCard();
	}

	private void SetMonthCard()
	{
		for (int i = 0; i < textMeshBuy.Length; i++)
		{
			// Example: a card bought on day 100 of the year, last claimed on day 105, with today
			// day 110. Both 5 and 10 are under 30 and today differs from 105, so the button reads
			// Receive. Failing either window check falls through to the price label.
			if (GameManager.MonthCardBonus[i] > 0 && GameManager.countDayMonthCard[i] - GameManager.MonthCardBonus[i] < 30)
			{
				if (DateTime.Now.DayOfYear - GameManager.MonthCardBonus[i] < 30)
				{
					if (DateTime.Now.DayOfYear != GameManager.countDayMonthCard[i])
					{
						btnBuy[i].GetComponent<tk2dSprite>().SetSprite("anniu");
						btnBuy[i].GetComponent<BoxCollider>().enabled = true;
						textMeshBuy[i].text = "Receive";
					}
					else
					{
						btnBuy[i].GetComponent<tk2dSprite>().SetSprite("yilingbut");
						btnBuy[i].GetComponent<BoxCollider>().enabled = false;
						textMeshBuy[i].text = "Received";
					}
					continue;
				}
			}
			btnBuy[i].GetComponent<tk2dSprite>().SetSprite("anniu");
			btnBuy[i].GetComponent<BoxCollider>().enabled = true;
			textMeshBuy[i].text = priceMonthCard[i].ToString();
		}
	}

	private void OnclickBtnBuy(tk2dUIItem uiitem)
	{
		int index = uiitem.gameObject.GetComponent<IndexController>().index;
		// This branch does not compare with today; repeat claims are held back by SetMonthCard
		// disabling the collider once today is stored.
		if (GameManager.MonthCardBonus[index] > 0 && GameManager.countDayMonthCard[index] - GameManager.MonthCardBonus[index] < 30)
		{
			if (index == 0)
			{
				GameManager.totalDiamond += 200;
			}
			else
			{
				GameManager.totalDiamond += 500;
			}
			GameManager.countDayMonthCard[index] = DateTime.Now.DayOfYear;
		}
		else if (index == 0)
		{
			InappController.Buy("com.privirex.heroes.defender.premium.normalcard");
		}
		else
		{
			InappController.Buy("com.privirex.heroes.defender.premium.fantastic");
		}
		SetMonthCard();
	}

	private void OnclickClose()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
