/*
 * Shows one chest reward tile and grants it in Start: type 0 adds coins, 1 adds diamonds and 2
 * gives a hero. color (0 to 2) picks the amount or the star grade. The reward is added to the
 * GameManager totals as soon as the tile appears, not on a later click.
 */
using System;
using UnityEngine;

public class ItemBonus : MonoBehaviour
{
	private string[] nameSpriteCoin = new string[]
	{
		"coin1",
		"coin2",
		"coin3"
	};

	private string[] nameSpriteDiamond = new string[]
	{
		"diamond1",
		"diamond2",
		"diamond3"
	};

	private string[] nameSpriteHero = new string[]
	{
		"AlleriaHead",
		"ZeusHead",
		"RexxarHead",
		"MiranaNightshadeHead",
		"YurneroHead",
		"PandaHead",
		"MissFortuneHead",
		"CrystalMaidenHead",
		"PuristThunderwrathHead",
		"DemonHunterHead",
		"TraxexHead"
	};

	private int[] numberCoin = new int[]
	{
		100000,
		200000,
		500000
	};

	private int[] numberDiamond = new int[]
	{
		100,
		200,
		300
	};

	public int type;

	public int color;

	private int idHr;

	public tk2dTextMesh textMesh;

	public tk2dSprite spriteIcon;

	public tk2dSprite spriteBG;

	private void Start()
	{
		this.SetItemBonus();
	}

	private void SetItemBonus()
	{
		if (this.type == 0)
		{
			this.spriteBG.SetSprite(this.nameSpriteCoin[this.color]);
			this.textMesh.text = this.numberCoin[this.color].ToString();
			GameManager.totalCoin += this.numberCoin[this.color];
		}
		else if (this.type == 1)
		{
			this.spriteBG.SetSprite(this.nameSpriteDiamond[this.color]);
			this.textMesh.text = this.numberDiamond[this.color].ToString();
			GameManager.totalDiamond += this.numberDiamond[this.color];
		}
		else if (this.type == 2)
		{
			// Tutorial step 2 always yields hero index 1, and step 10 yields index 7 and moves the
			// tutorial on to 11.
			if (GameManager.Tutorial != 2 && GameManager.Tutorial != 10)
			{
				this.RandomHero();
			}
			else if (GameManager.Tutorial == 10)
			{
				this.idHr = 7;
				GameManager.Tutorial = 11;
			}
			else
			{
				this.idHr = 1;
			}
			this.spriteBG.SetSprite(this.nameSpriteCoin[this.color]);
			this.spriteIcon.gameObject.SetActive(true);
			this.spriteIcon.SetSprite(this.nameSpriteHero[this.idHr]);
			// An unowned hero is unlocked with color + 1 stars. An owned one gives 7 + 7 × color
			// soul gems instead, so 7, 14 or 21.
			if (GameManager.levelHero[this.idHr] == 0)
			{
				GameManager.levelHero[this.idHr] = 1;
				GameManager.levelStarHero[this.idHr] = this.color + 1;
				this.textMesh.text = GameManager.nameHr[this.idHr];
			}
			else
			{
				GameManager.soulStone[this.idHr] += 7 + 7 * this.color;
				this.textMesh.text = "Soul Gem x" + (7 + 7 * this.color);
			}
		}
	}

	private void RandomHero()
	{
		this.idHr = UnityEngine.Random.Range(0, 11);
		// Index 6 is rolled again, so random heroes come from the other ten indices.
		if (this.idHr == 6)
		{
			this.RandomHero();
		}
	}
}
