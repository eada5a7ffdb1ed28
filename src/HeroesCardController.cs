/*
 * Styles one hero card from the hero's star level and unlock state.
 */
using UnityEngine;

public class HeroesCardController : MonoBehaviour
{
	public int idCard;

	public tk2dSprite[] stars;

	public GameObject imgLock;

	public tk2dSprite spriteFrame;

	public BoxCollider boxHero;

	private string[] nameFrame = new string[]
	{
		"cardframe1",
		"cardframe2",
		"cardframe3",
		"cardframe4",
		"cardframe5"
	};

	private void Start()
	{
		this.checkHeroes();
	}

	private void checkHeroes()
	{
		// Star levels 1..5 map to frame indices 0..4. For example, 3 stars use "cardframe3".
		this.spriteFrame.SetSprite(this.nameFrame[GameManager.levelStarHero[this.idCard] - 1]);
		if (GameManager.levelHero[this.idCard] >= 1)
		{
			this.boxHero.enabled = true;
			this.imgLock.SetActive(false);
		}
		else
		{
			this.boxHero.enabled = false;
			this.imgLock.SetActive(true);
		}
		for (int i = 0; i < 5; i++)
		{
			// The first N of the five stars are lit for star level N. For example, 2 stars give
			// two lit stars and three empty ones.
			if (i < GameManager.levelStarHero[this.idCard])
			{
				this.stars[i].SetSprite("starCard");
			}
			else
			{
				this.stars[i].SetSprite("notstar");
			}
		}
	}
}
