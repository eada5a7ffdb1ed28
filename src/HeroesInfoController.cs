/*
 * Fills the hero detail panel for idHr from GameManager tables: battle marker, level, name, frame
 * and portrait. Skill locks are opened according to star level.
 */
using UnityEngine;

public class HeroesInfoController : MonoBehaviour
{
	public int idHr;

	public GameObject[] lockSkills;

	public tk2dSprite[] spriteSkills;

	public tk2dSprite spriteFrame;

	public tk2dSprite spriteHr;

	public tk2dTextMesh textMeshLevel;

	public tk2dTextMesh textMeshNameHero;

	public GameObject battle;

	private string[] nameFrame = new string[]
	{
		"Herosbg1",
		"Herosbg2",
		"Herosbg3",
		"Herosbg4",
		"Herosbg5"
	};

	private void Start()
	{
		this.checkHeroes();
	}

	public void checkHeroes()
	{
		// Scans the four battle slots. The marker is only ever switched on here, never off.
		for (int i = 0; i < 4; i++)
		{
			if (this.idHr == GameManager.allHeroBattle[i])
			{
				this.battle.SetActive(true);
			}
		}
		if (GameManager.levelHero[this.idHr] >= 1)
		{
			this.textMeshLevel.text = GameManager.levelHero[this.idHr].ToString();
			for (int j = 0; j < 3; j++)
			{
				this.spriteSkills[j].SetSprite(GameManager.nameSpriteSkill[this.idHr][j]);
			}
		}
		else
		{
			// A hero that is still locked shows level 1, and its skill icons are hidden.
			this.textMeshLevel.text = "1";
			for (int k = 0; k < 3; k++)
			{
				this.spriteSkills[k].gameObject.SetActive(false);
			}
		}
		this.textMeshNameHero.text = GameManager.nameHr[this.idHr];
		this.spriteFrame.SetSprite(this.nameFrame[GameManager.levelStarHero[this.idHr] - 1]);
		this.spriteHr.SetSprite(GameManager.nameIconHr[this.idHr]);
		// Skill locks open at star thresholds 1, 3 and 5. For example, 4 stars open the first two
		// and leave the third locked.
		if (GameManager.levelStarHero[this.idHr] >= 1)
		{
			this.lockSkills[0].SetActive(false);
		}
		if (GameManager.levelStarHero[this.idHr] >= 3)
		{
			this.lockSkills[1].SetActive(false);
		}
		if (GameManager.levelStarHero[this.idHr] >= 5)
		{
			this.lockSkills[2].SetActive(false);
		}
	}
}
