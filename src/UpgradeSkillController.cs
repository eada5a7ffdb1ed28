/*
 * Popup for upgrading hero idHr's three skills with coins. Start sets the level cap to half the
 * hero level, scales the board in, fills names, descriptions and locks, and loads each skill's
 * price row. A click on button 0, 1 or 2 upgrades the x, y or z part of
 * GameManager.levelSkilHero[idHr]. After a click the hero info panel and this panel are refreshed,
 * whether or not the upgrade happened. Closing tweens the board out and destroys it.
 */
using DG.Tweening;
using UnityEngine;

public class UpgradeSkillController : MonoBehaviour
{
	public int idHr;

	/// <summary>
	/// Integer half of the hero level: a level-7 hero can raise skills to 3, and a level-1 hero to
	/// none.
	/// </summary>
	private int levelCanUpgrade;

	public GameObject board;

	public GameObject _InfoHeroes;

	public GameObject[] lockSkills;

	public BoxCollider btnclose;

	public BoxCollider[] btnUpgrade;

	public tk2dSprite[] spriteSkill;

	public tk2dTextMesh[] nameSkill;

	public tk2dTextMesh[] textMeshLevelSkill;

	public tk2dTextMesh[] textMeshprice;

	public tk2dTextMesh[] textMeshDesSkill;

	/// <summary>
	/// Each rank is looked up for its own skill's level and only its matching price field is used:
	/// skillgold1, skillgold2 or skillgold3.
	/// </summary>
	private BuySkillRank _BuySkillRank1;

	private BuySkillRank _BuySkillRank2;

	private BuySkillRank _BuySkillRank3;

	/// <summary>
	/// One row per hero index idHr and one name per skill, in the x, y, z order of levelSkilHero.
	/// </summary>
	private string[][] nameSkills = new string[11][]
	{
		new string[3] { "Elunes Arrow", "Purification", "Powershot" },
		new string[3] { "Power of God", "Electrostatic Field", "Wrath of Thor" },
		new string[3] { "Call of the Wild", "Inner Beast", "Wild Axes" },
		new string[3] { "Star Fall", "Power of the Moon", "Elenus Arrow" },
		new string[3] { "Blade Fury", "Blade Dance", "Omnislash" },
		new string[3] { "Wine Storm", "Drunken Master", "Flame Breath" },
		new string[3] { "Bullet Time", "Fortune Favors", "Bullet Rain" },
		new string[3] { "Crystal Nova", "Brilliance Aura", "Freezing Field" },
		new string[3] { "Guardian Angel", "Devotion Aura", "Baptism" },
		new string[3] { "Demonic Power", "Demon Breath", "Demon Chop" },
		new string[3] { "Dark Arrow Rain", "Marks Man Ship", "Frost Arrows" }
	};

	/// <summary>
	/// Same layout as nameSkills: per hero, the three skill descriptions.
	/// </summary>
	private string[][] desSkills = new string[11][]
	{
		new string[3] { "Shoot a straight arrow cause huge damage and repel to target enemy", "Increase her attack", "Cause huge damage and repel to target enemy" },
		new string[3] { "Call thunder cause damage to all enemies", "Increase armor penetration of him", "Cause damage to all enemies in region and make them dizzy 3 seconds" },
		new string[3] { "Call bear cause huge damage and repel to enemy", "Increase crit chance of him", "Cause damage to all enemies with his range and make them dizzy 2 seconds" },
		new string[3] { "Call star fall cause huge damage to all enemies", "Increase his attack and armor penetration", "Cause huge damage to all enemies and make them dizzy 3.5 seconds" },
		new string[3] { "Cause huge damage many times with his range", "Increase his attack", "Cause huge damage to all enemies" },
		new string[3] { "Cause huge damage with his range and make them dizzy 4 seconds", "Increase armor penetration of him", "Cause huge fire damage with his range" },
		new string[3] { "Cause 10 times damage with his range", "Increase her attack and all the basic data rise 1.2 times", "Cause huge damage to all enemies and make them dizzy 2.5 seconds" },
		new string[3] { "Cause huge damage and slow 50% speed in 3 seconds to all enemies in region", "Regain more energy", "Cause huge damage and slow 30% speed in 3 seconds to all enemies in region" },
		new string[3] { "Restore HP of castle", "Increase armor of castle", "Cause huge damage with his range and make them dizzy 5 seconds" },
		new string[3] { "Cause huge damage and repel to all enemies in region", "Increase attack speed", "Cause huge damage and repel to all enemies with his range" },
		new string[3] { "Cause huge damage all enemies and make them dizzy for 2 seconds", "Increase her attack and armor penetration", "Cause huge damage and reduce 50% move speed in 4 seconds" }
	};

	public GameObject Noti;

	// Start is called before the first frame update
	private void Start()
	{
		levelCanUpgrade = GameManager.levelHero[idHr] / 2;
		board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
		SetUpgrade();
		SetPriceUpgradeSkill();
	}

	public void OnclickClose()
	{
		AudioController.Instance.SoundButtonAll();
		btnclose.enabled = false;
		board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
	}

	private void Delete()
	{
		Object.Destroy(base.gameObject);
	}

	private void OnclickUpgrade(tk2dUIItem uiitem)
	{
		AudioController.Instance.SoundButtonAll();
		// The IndexController index on the clicked button selects the skill: 0 is x, 1 is y and 2
		// is z.
		switch (uiitem.gameObject.GetComponent<IndexController>().index)
		{
		case 0:
			// A skill already at the cap gets notice 8. With a cap of 3, a skill at level 3 cannot
			// rise until the hero levels up.
			if (GameManager.levelSkilHero[idHr].x < levelCanUpgrade)
			{
				if (GameManager.totalCoin >= _BuySkillRank1.skillgold1)
				{
					AudioController.Instance.SoundSuccess();
					GameManager.totalCoin -= _BuySkillRank1.skillgold1;
					GameManager.levelSkilHero[idHr].x++;
				}
				else
				{
					ShowNotifice(5);
				}
			}
			else
			{
				ShowNotifice(8);
			}
			break;
		case 1:
			if (GameManager.levelSkilHero[idHr].y < levelCanUpgrade)
			{
				if (GameManager.totalCoin >= _BuySkillRank2.skillgold2)
				{
					AudioController.Instance.SoundSuccess();
					GameManager.totalCoin -= _BuySkillRank2.skillgold2;
					GameManager.levelSkilHero[idHr].y++;
				}
				else
				{
					ShowNotifice(5);
				}
			}
			else
			{
				ShowNotifice(8);
			}
			break;
		case 2:
			if (GameManager.levelSkilHero[idHr].z < levelCanUpgrade)
			{
				if (GameManager.totalCoin >= _BuySkillRank3.skillgold3)
				{
					AudioController.Instance.SoundSuccess();
					GameManager.totalCoin -= _BuySkillRank3.skillgold3;
					GameManager.levelSkilHero[idHr].z++;
				}
				else
				{
					ShowNotifice(5);
				}
			}
			else
			{
				ShowNotifice(8);
			}
			break;
		}
		// Refreshing after any click keeps the hero info panel, levels and prices in step with
		// levelSkilHero.
		_InfoHeroes.GetComponent<InfoHeroesController>().SettextAgain();
		SetUpgrade();
		SetPriceUpgradeSkill();
	}

	private void SetPriceUpgradeSkill()
	{
		// A price row is looked up for the skill's current level only below level 50. At 50 or
		// above its price text is hidden.
		if (GameManager.levelSkilHero[idHr].x < 50f)
		{
			_BuySkillRank1 = ReadDataController.ds.GetSkillAtLevel((int)GameManager.levelSkilHero[idHr].x);
		}
		else
		{
			textMeshprice[0].gameObject.SetActive(value: false);
		}
		if (GameManager.levelSkilHero[idHr].y < 50f)
		{
			_BuySkillRank2 = ReadDataController.ds.GetSkillAtLevel((int)GameManager.levelSkilHero[idHr].y);
		}
		else
		{
			textMeshprice[1].gameObject.SetActive(value: false);
		}
		if (GameManager.levelSkilHero[idHr].z < 50f)
		{
			_BuySkillRank3 = ReadDataController.ds.GetSkillAtLevel((int)GameManager.levelSkilHero[idHr].z);
		}
		else
		{
			textMeshprice[2].gameObject.SetActive(value: false);
		}
		// All three texts are written even when one is hidden.
		textMeshprice[0].text = _BuySkillRank1.skillgold1.ToString();
		textMeshprice[1].text = _BuySkillRank2.skillgold2.ToString();
		textMeshprice[2].text = _BuySkillRank3.skillgold3.ToString();
		for (int i = 0; i < textMeshprice.Length; i++)
		{
			textMeshprice[i].Commit();
		}
	}

	private void SetUpgrade()
	{
		textMeshLevelSkill[0].text = "Lv: " + GameManager.levelSkilHero[idHr].x;
		textMeshLevelSkill[1].text = "Lv: " + GameManager.levelSkilHero[idHr].y;
		textMeshLevelSkill[2].text = "Lv: " + GameManager.levelSkilHero[idHr].z;
		for (int i = 0; i < 3; i++)
		{
			// The sprite name for each skill icon comes from GameManager.nameSpriteSkill for this
			// hero.
			spriteSkill[i].SetSprite(GameManager.nameSpriteSkill[idHr][i]);
			nameSkill[i].text = nameSkills[idHr][i];
			nameSkill[i].Commit();
			textMeshDesSkill[i].text = desSkills[idHr][i];
			textMeshDesSkill[i].Commit();
			textMeshLevelSkill[i].Commit();
		}
		// Skills unlock at 1, 3 and 5 hero stars, so a 4-star hero has the first two unlocked.
		// These checks only unlock and never lock again.
		if (GameManager.levelStarHero[idHr] >= 1)
		{
			lockSkills[0].SetActive(value: false);
			btnUpgrade[0].enabled = true;
		}
		if (GameManager.levelStarHero[idHr] >= 3)
		{
			lockSkills[1].SetActive(value: false);
			btnUpgrade[1].enabled = true;
		}
		if (GameManager.levelStarHero[idHr] >= 5)
		{
			lockSkills[2].SetActive(value: false);
			btnUpgrade[2].enabled = true;
		}
	}

	private void ShowNotifice(int _type)
	{
		// The notice is spawned at z -4 and on the panel's x position.
		Object.Instantiate(Noti, new Vector3(base.transform.position.x, 0f, -4f), Quaternion.identity).GetComponent<NotificeController>().type = _type;
	}
}
