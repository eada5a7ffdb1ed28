/*
 * Shows one hero's stat card and lets the player level the hero up, evolve its star rank, or step
 * through the 11 heroes by index. Each refresh runs in a fixed order: GetItem sums the stat
 * bonuses from the hero's equipped items, SetSkeletonHeroes loads the animation, and SetInfoHeroes
 * draws the frame, portrait, soul stones, skill locks and stars. SetInfoHeroes also caches the two
 * costs, price and priceStone. Finally SettextInfo or SettextWhenHeroesLock computes and prints
 * the stats. Progress is read from and written straight back to the static arrays on GameManager,
 * all indexed by idHr. After any change, the outer SystemHeroesController is asked to refresh the
 * same hero.
 */
using System;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class InfoHeroesController : MonoBehaviour
{
	public GameObject systemHero;

	public GameObject board;

	public GameObject LockHeroes;

	public GameObject allSkill;

	public GameObject[] lockSkills;

	private GameObject _tutorial;

	public tk2dSprite spriteFrame;

	public tk2dSprite spriteHr;

	public tk2dSprite[] stars;

	public tk2dSprite[] spriteSkills;

	public tk2dTextMesh textMeshLevel;

	public tk2dTextMesh textMeshSoulStone;

	public tk2dTextMesh textMeshprice;

	public tk2dTextMesh[] textMeshInfo;

	public tk2dTextMesh[] textMeshInfoNext;

	public tk2dClippedSprite clipStone;

	public BoxCollider btnclose;

	public Transform btnUpgrade;

	public Transform btnEvovel;

	/// <summary>
	/// Sprite names for the card frame, indexed by star level minus one, so star levels 1 to 5 are
	/// valid.
	/// </summary>
	private string[] nameFrame = new string[]
	{
		"cardframe1",
		"cardframe2",
		"cardframe3",
		"cardframe4",
		"cardframe5"
	};

	/// <summary>
	/// Portrait sprite names, indexed by idHr (0 to 10).
	/// </summary>
	private string[] nameIconHr = new string[]
	{
		"AlleriaCard",
		"ZeusCard",
		"RexxarCard",
		"MiranaNightshadeCard",
		"YurneroCard",
		"PandaCard",
		"MissFortuneCard",
		"CrystalMaidenCard",
		"PuristThunderwrathCard",
		"DemonHunterCard",
		"TraxexCard"
	};

	/// <summary>
	/// Per-hero multipliers indexed by idHr. This one and the next three arrays scale base attack,
	/// crit, armor penetration and attack speed in SettextInfo.
	/// </summary>
	private float[] paramAtkFollowHeroes = new float[]
	{
		1.1f,
		1f,
		1.66f,
		1.56f,
		1.716f,
		1.77f,
		1.56f,
		1.155f,
		1.21f,
		1.625f,
		1.44f
	};

	private float[] paramCritFollowHeroes = new float[]
	{
		1.1f,
		0.8f,
		1f,
		1.2f,
		1.2f,
		1.28f,
		1.2f,
		0.8f,
		0.8f,
		1.24f,
		1.2f
	};

	private float[] paramArpFollowHeroes = new float[]
	{
		1f,
		1f,
		1.64f,
		1.76f,
		1.6f,
		1.88f,
		1.6f,
		1.1f,
		1.2f,
		1.6f,
		1.36f
	};

	private float[] SpeedHero = new float[]
	{
		0.85f,
		1.15f,
		0.9f,
		0.85f,
		0.85f,
		0.9f,
		0.85f,
		1.2f,
		1f,
		0.7125f,
		0.8f
	};

	/// <summary>
	/// Flat attack bonus added to base attack before scaling, indexed by star level minus one. A
	/// 2-star hero, for example, gets +200.
	/// </summary>
	private int[] atkFollowStar = new int[]
	{
		0,
		200,
		400,
		600,
		1000
	};

	/// <summary>
	/// Flat bonus added to both base crit and armor penetration, indexed by star level minus one.
	/// </summary>
	private int[] arpCritFollowStar = new int[]
	{
		0,
		2,
		2,
		2,
		2
	};

	/// <summary>
	/// Soul stones needed to evolve, indexed as [idHr][current star level]. Only read while the
	/// star level is below 5, so columns 0 to 4 cover every case.
	/// </summary>
	private int[][] maxStone = new int[][]
	{
		new int[]
		{
			0,
			7,
			14,
			70,
			100
		},
		new int[]
		{
			0,
			7,
			14,
			70,
			100
		},
		new int[]
		{
			0,
			7,
			14,
			100,
			150
		},
		new int[]
		{
			0,
			7,
			14,
			80,
			120
		},
		new int[]
		{
			0,
			7,
			14,
			100,
			150
		},
		new int[]
		{
			0,
			7,
			14,
			100,
			150
		},
		new int[]
		{
			0,
			7,
			14,
			100,
			150
		},
		new int[]
		{
			0,
			7,
			14,
			70,
			100
		},
		new int[]
		{
			0,
			7,
			14,
			70,
			100
		},
		new int[]
		{
			0,
			7,
			14,
			80,
			120
		},
		new int[]
		{
			0,
			7,
			14,
			80,
			120
		}
	};

	/// <summary>
	/// Stat multiplier for each item type, indexed by TypeOfItem. Item types must stay within these
	/// 35 entries.
	/// </summary>
	private float[] paramFollowItem = new float[]
	{
		0.825f,
		1.155f,
		1.65f,
		0.495f,
		1.65f,
		2.475f,
		1.65f,
		1.65f,
		1.65f,
		0.825f,
		0.825f,
		0.65f,
		0.65f,
		0.65f,
		1.3f,
		1.3f,
		0.65f,
		1.3f,
		0.65f,
		1f,
		1f,
		1f,
		1f,
		0.75f,
		1f,
		0.65f,
		0.65f,
		0.65f,
		0.65f,
		0.65f,
		0.65f,
		0.65f,
		0.65f,
		0.65f,
		0.65f
	};

	private BuyHeroRank InfoBuyheroes;

	private HeroBasics InfoHeroesBasicNow;

	private HeroBasics InfoHeroesBasicNext;

	private SkillBasics InfoSkillBasic;

	private HeroesBag heroesBag;

	private EquipmentBase equipBasic;

	private ItemController item;

	public SkeletonAnimation skeletonHeroes;

	private SkeletonDataAsset SkeDataHeroes;

	/// <summary>
	/// Displayed totals for the current level. The *Next fields hold the gain shown for the next
	/// level.
	/// </summary>
	private float atkHr;

	private float atkHrNext;

	private float arp;

	private float arpNext;

	private float crit;

	private float critNext;

	private float atkSpeed;

	/// <summary>
	/// Running sums of item bonuses built by GetItem. SettextInfo must run after GetItem, or stale
	/// totals from another hero are used.
	/// </summary>
	private float AtkHeroes;

	private float ArmorPenetrationHeroes;

	private float CritHeroes;

	public int idHr;

	private int price;

	/// <summary>
	/// Soul stones needed for the next star, set by SetSoulStones and spent by OnclickEvolve.
	/// </summary>
	private int priceStone;

	public GameObject Noti;

	private void Start()
	{
		// Starts the board at a tenth of its size and pops it to full size over half a second. The
		// tutorial arrow is only placed once the board has finished growing.
		this.board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		this.board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(new TweenCallback(this.tutorial));
		this.GetItem();
		this.SetSkeletonHeroes();
		this.SetInfoHeroes();
		// Level 0 means the hero is not owned, so the locked view shows level-1 base stats
		// instead.
		if (GameManager.levelHero[this.idHr] >= 1)
		{
			this.SettextInfo();
		}
		else
		{
			this.SettextWhenHeroesLock();
		}
	}

	/// <summary>
	/// Only while the tutorial step is below 6: spawns the tutorial prefab as a child of this
	/// panel. It points the prefab at the upgrade button on step 4 and the evolve button on step 5,
	/// at z -2.
	/// </summary>
	private void tutorial()
	{
		if (GameManager.Tutorial < 6)
		{
			this._tutorial = (UnityEngine.Object.Instantiate(Resources.Load("Tutorial")) as GameObject);
			this._tutorial.transform.parent = base.transform;
			if (GameManager.Tutorial == 4)
			{
				this._tutorial.transform.position = new Vector3(this.btnUpgrade.position.x, this.btnUpgrade.position.y, -2f);
			}
			else if (GameManager.Tutorial == 5)
			{
				this._tutorial.transform.position = new Vector3(this.btnEvovel.position.x, this.btnEvovel.position.y, -2f);
			}
			this._tutorial.GetComponent<TutorialController>().SetArrow(0);
			this._tutorial.GetComponent<TutorialController>()._target = base.gameObject;
		}
	}

	/// <summary>
	/// The collider is disabled at once so a second tap cannot start another close animation. The
	/// object is destroyed only after the shrink tween ends.
	/// </summary>
	public void OnclickClose()
	{
		AudioController.Instance.SoundButtonAll();
		this.btnclose.enabled = false;
		this.board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(new TweenCallback(this.Delete));
		if (GameManager.Tutorial == 6)
		{
			this.systemHero.GetComponent<SystemHeroesController>().TutorialClose();
			if (this._tutorial != null)
			{
				UnityEngine.Object.Destroy(this._tutorial);
			}
		}
	}

	private void Delete()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void SetInfoHeroes()
	{
		// Price is computed first, and SetSoulStones caches priceStone. Both costs are ready
		// before any button handler reads them.
		this.SetpriceHero();
		this.spriteFrame.SetSprite(this.nameFrame[GameManager.levelStarHero[this.idHr] - 1]);
		this.spriteHr.SetSprite(this.nameIconHr[this.idHr]);
		this.SetSoulStones();
		this.SetSkillHeroes();
		this.SetStarHeroes();
	}

	private void SetSkeletonHeroes()
	{
		// Loads a fresh copy of the skeleton asset from Resources by the hero index, e.g.
		// "SkeletonHeroes/3". Initialize(true) then rebuilds the animation with it.
		this.skeletonHeroes.skeletonDataAsset = UnityEngine.Object.Instantiate(Resources.Load("SkeletonHeroes/" + this.idHr)) as SkeletonDataAsset;
		this.skeletonHeroes.Initialize(true);
	}

	/// <summary>
	/// Resets the three accumulators and then adds each of the six slots in turn. An ID of -1 marks
	/// an empty slot, and the shared item field is overwritten slot by slot.
	/// </summary>
	private void GetItem()
	{
		this.AtkHeroes = 0f;
		this.ArmorPenetrationHeroes = 0f;
		this.CritHeroes = 0f;
		this.heroesBag = DataController.GetListBagByIDHero(this.idHr);
		if (this.heroesBag.IDItem1 != -1)
		{
			this.item = DataController.GetListItemBagByID(this.heroesBag.IDItem1);
			this.SetItemBag(this.item.LevelItem, this.item.TypeOfItem);
		}
		if (this.heroesBag.IDItem2 != -1)
		{
			this.item = DataController.GetListItemBagByID(this.heroesBag.IDItem2);
			this.SetItemBag(this.item.LevelItem, this.item.TypeOfItem);
		}
		if (this.heroesBag.IDItem3 != -1)
		{
			this.item = DataController.GetListItemBagByID(this.heroesBag.IDItem3);
			this.SetItemBag(this.item.LevelItem, this.item.TypeOfItem);
		}
		if (this.heroesBag.IDItem4 != -1)
		{
			this.item = DataController.GetListItemBagByID(this.heroesBag.IDItem4);
			this.SetItemBag(this.item.LevelItem, this.item.TypeOfItem);
		}
		if (this.heroesBag.IDItem5 != -1)
		{
			this.item = DataController.GetListItemBagByID(this.heroesBag.IDItem5);
			this.SetItemBag(this.item.LevelItem, this.item.TypeOfItem);
		}
		if (this.heroesBag.IDItem6 != -1)
		{
			this.item = DataController.GetListItemBagByID(this.heroesBag.IDItem6);
			this.SetItemBag(this.item.LevelItem, this.item.TypeOfItem);
		}
	}

	private void SetItemBag(int level, int typeItem)
	{
		// Looks up the equipment stats for this item level. The type decides which of them count
		// and by how much.
		this.equipBasic = ReadDataController.ds.GetEquipmentBaseAtLevel(level);
		this.CheckDesFollowTypeItem(typeItem);
	}

	/// <summary>
	/// Types 26, 27 and 31 add only armor penetration. Types 23 and 32 add only crit. Type 16 adds
	/// attack and crit, and 10, 12 and 18 add attack and armor penetration. Every other type adds
	/// attack alone. Each stat is multiplied by paramFollowItem[type], so an item with attack 100
	/// of type 5 adds 100 × 2.475 = 247.5 attack.
	/// </summary>
	private void CheckDesFollowTypeItem(int type)
	{
		if (type == 26 || type == 27 || type == 31)
		{
			this.ArmorPenetrationHeroes += this.equipBasic.armorpenetration * this.paramFollowItem[type];
		}
		else if (type == 23 || type == 32)
		{
			this.CritHeroes += this.equipBasic.critrate * this.paramFollowItem[type];
		}
		else if (type == 16)
		{
			this.AtkHeroes += this.equipBasic.attack * this.paramFollowItem[type];
			this.CritHeroes += this.equipBasic.critrate * this.paramFollowItem[type];
		}
		else if (type == 10 || type == 12 || type == 18)
		{
			this.AtkHeroes += this.equipBasic.attack * this.paramFollowItem[type];
			this.ArmorPenetrationHeroes += this.equipBasic.armorpenetration * this.paramFollowItem[type];
		}
		else
		{
			this.AtkHeroes += this.equipBasic.attack * this.paramFollowItem[type];
		}
	}

	private void SetStarHeroes()
	{
		// Lights one star sprite per star level, out of the five slots.
		for (int i = 0; i < 5; i++)
		{
			if (i < GameManager.levelStarHero[this.idHr])
			{
				this.stars[i].SetSprite("starCard");
			}
			else
			{
				this.stars[i].SetSprite("notstar");
			}
		}
	}

	private void SetSoulStones()
	{
		// At five stars there is no next cost, so the count is shown alone and the bar is drawn
		// full.
		if (GameManager.levelStarHero[this.idHr] >= 5)
		{
			this.textMeshSoulStone.text = GameManager.soulStone[this.idHr].ToString();
			this.clipStone.ClipRect = new Rect(0f, 0f, 1f, 1f);
		}
		else
		{
			this.priceStone = this.maxStone[this.idHr][GameManager.levelStarHero[this.idHr]];
			this.textMeshSoulStone.text = GameManager.soulStone[this.idHr].ToString() + "/" + this.priceStone.ToString();
			if (GameManager.soulStone[this.idHr] >= this.priceStone)
			{
				this.clipStone.ClipRect = new Rect(0f, 0f, 1f, 1f);
			}
			else
			{
				// Shifts the clip rectangle left by the missing fraction. Hero 2 at star 3 needs
				// maxStone[2][3] = 100; holding 40 shows "40/100" and gives x = -1 + 0.4 = -0.6.
				this.clipStone.ClipRect = new Rect(-1f + (float)GameManager.soulStone[this.idHr] / (float)this.priceStone, 0f, 1f, 1f);
			}
		}
		this.textMeshSoulStone.Commit();
	}

	private void SetSkillHeroes()
	{
		// Skill slots unlock at star levels 1, 3 and 5.
		if (GameManager.levelStarHero[this.idHr] >= 1)
		{
			this.lockSkills[0].SetActive(false);
		}
		if (GameManager.levelStarHero[this.idHr] >= 3)
		{
			this.lockSkills[1].SetActive(false);
		}
		else
		{
			this.lockSkills[1].SetActive(true);
		}
		if (GameManager.levelStarHero[this.idHr] >= 5)
		{
			this.lockSkills[2].SetActive(false);
		}
		else
		{
			this.lockSkills[2].SetActive(true);
		}
		for (int i = 0; i < 3; i++)
		{
			this.spriteSkills[i].SetSprite(GameManager.nameSpriteSkill[this.idHr][i]);
		}
	}

	private void SetpriceHero()
	{
		// The cost shown is the cost of reaching the next level, read from the rank table at level
		// + 1 and picked by the hero's column. At level 100 the price is 0 and the label reads
		// "Max".
		if (GameManager.levelHero[this.idHr] < 100)
		{
			this.InfoBuyheroes = ReadDataController.ds.GetHeroRankAtLevel(GameManager.levelHero[this.idHr] + 1);
			switch (this.idHr)
			{
			case 0:
				this.price = this.InfoBuyheroes.Alleria;
				break;
			case 1:
				this.price = this.InfoBuyheroes.Zeus;
				break;
			case 2:
				this.price = this.InfoBuyheroes.Rexxar;
				break;
			case 3:
				this.price = this.InfoBuyheroes.MiranaNightshade;
				break;
			case 4:
				this.price = this.InfoBuyheroes.Yurnero;
				break;
			case 5:
				this.price = this.InfoBuyheroes.Panda;
				break;
			case 6:
				this.price = this.InfoBuyheroes.MissFortune;
				break;
			case 7:
				this.price = this.InfoBuyheroes.CrystalMaiden;
				break;
			case 8:
				this.price = this.InfoBuyheroes.PuristThunderwrath;
				break;
			case 9:
				this.price = this.InfoBuyheroes.DemonHunter;
				break;
			case 10:
				this.price = this.InfoBuyheroes.Traxex;
				break;
			}
			this.textMeshprice.text = this.price.ToString();
			this.textMeshprice.ToString();
		}
		else
		{
			this.price = 0;
			this.textMeshprice.text = "Max";
			this.textMeshprice.ToString();
		}
	}

	/// <summary>
	/// Repeats the owned-or-locked choice that Start makes, so callers can redraw the stats after
	/// outside changes.
	/// </summary>
	public void SettextAgain()
	{
		if (GameManager.levelHero[this.idHr] >= 1)
		{
			this.SettextInfo();
		}
		else
		{
			this.SettextWhenHeroesLock();
		}
	}

	private void SettextInfo()
	{
		this.LockHeroes.SetActive(false);
		this.allSkill.SetActive(true);
		float patkHr = 1f;
		float patkSpeed = 1f;
		float parp = 1f;
		float pCrit = 1f;
		this.InfoHeroesBasicNow = ReadDataController.ds.GetHeroBasicsAtLevel(GameManager.levelHero[this.idHr]);
		if (GameManager.levelHero[this.idHr] < 100)
		{
			this.InfoHeroesBasicNext = ReadDataController.ds.GetHeroBasicsAtLevel(GameManager.levelHero[this.idHr] + 1);
		}
		// Skill-based multipliers apply only from three stars up, using the skill level stored in
		// the y component of levelSkilHero. Each hero uses its own mix of skill stats with extra
		// scale factors. Heroes 7 and 8 get none, so all four multipliers stay 1.
		if (GameManager.levelStarHero[this.idHr] >= 3)
		{
			this.InfoSkillBasic = ReadDataController.ds.GetSkillBasicAtLevel((int)GameManager.levelSkilHero[this.idHr].y);
			if (this.idHr == 3 || this.idHr == 4)
			{
				patkHr = this.InfoSkillBasic.friendattack;
				if (this.idHr == 3)
				{
					parp = this.InfoSkillBasic.friendarmorpenetration * 0.92f;
				}
			}
			else if (this.idHr == 0)
			{
				patkHr = this.InfoSkillBasic.friendattack * 1.05f;
			}
			else if (this.idHr == 1)
			{
				parp = this.InfoSkillBasic.friendarmorpenetration;
			}
			else if (this.idHr == 2)
			{
				pCrit = this.InfoSkillBasic.friendcritrate * 1.186f;
			}
			else if (this.idHr == 5)
			{
				parp = this.InfoSkillBasic.friendarmorpenetration;
			}
			else if (this.idHr == 6)
			{
				patkHr = this.InfoSkillBasic.friendattack * 1.2f;
			}
			else if (this.idHr == 9)
			{
				patkSpeed = this.InfoSkillBasic.friendattackspeed;
			}
			else if (this.idHr == 10)
			{
				patkHr = this.InfoSkillBasic.friendattack * 0.95f;
				parp = this.InfoSkillBasic.friendarmorpenetration;
			}
		}
		this.textMeshLevel.text = "Lv: " + GameManager.levelHero[this.idHr].ToString();
		this.textMeshLevel.Commit();
		// Attack is (base + star bonus) × hero factor × skill factor, plus item attack and a
		// talent percentage of the unequipped part. For hero 2 at two stars with base 100 and no
		// skill, items or talent: (100 + 200) × 1.66 = 498.
		this.atkHr = ((float)this.InfoHeroesBasicNow.attack + this.atkFollowStar[GameManager.levelStarHero[this.idHr] - 1]) * this.paramAtkFollowHeroes[this.idHr] * patkHr + this.AtkHeroes;
		float talentAttack = ((float)this.InfoHeroesBasicNow.attack + this.atkFollowStar[GameManager.levelStarHero[this.idHr] - 1]) * this.paramAtkFollowHeroes[this.idHr] * patkHr * GameManager.InfoTalent[8][GameManager.levelTalent[8]] / 100f;
		this.atkHr += talentAttack;
		this.atkSpeed = this.SpeedHero[this.idHr] * patkSpeed;
		// Attack speed is reduced by the percentage in talent 11. With hero 0's 0.85 and a 20%
		// talent it becomes 0.85 − 0.17 = 0.68.
		this.atkSpeed -= this.atkSpeed * GameManager.InfoTalent[11][GameManager.levelTalent[11]] / 100f;
		// Armor penetration and crit each add their item sum and a flat talent value, rather than
		// a talent percentage as attack does.
		this.arp = ((float)this.InfoHeroesBasicNow.armorpenetration + this.arpCritFollowStar[GameManager.levelStarHero[this.idHr] - 1]) * this.paramArpFollowHeroes[this.idHr] * parp + this.ArmorPenetrationHeroes + GameManager.InfoTalent[10][GameManager.levelTalent[10]];
		this.crit = ((float)this.InfoHeroesBasicNow.critrate + this.arpCritFollowStar[GameManager.levelStarHero[this.idHr] - 1]) * this.paramCritFollowHeroes[this.idHr] * pCrit + this.CritHeroes + GameManager.InfoTalent[9][GameManager.levelTalent[9]];
		this.textMeshInfo[0].text = Math.Round(this.atkHr, 4).ToString();
		this.textMeshInfo[1].text = Math.Round(this.atkSpeed, 4).ToString();
		this.textMeshInfo[2].text = Math.Round(this.crit, 4).ToString();
		this.textMeshInfo[3].text = Math.Round(this.arp, 4).ToString();
		if (GameManager.levelHero[this.idHr] < 100)
		{
			for (int i = 0; i < this.textMeshInfoNext.Length; i++)
			{
				this.textMeshInfoNext[i].gameObject.SetActive(true);
			}
			// The next-level preview is the difference in base stats between this level and the
			// next, scaled by the same hero and skill factors. Star and item bonuses stay the
			// same, so they cancel out. Only attack also grows by the talent percentage, and speed
			// does not change with level, so it shows "+0".
			this.atkHrNext = (this.InfoHeroesBasicNext.attack - this.InfoHeroesBasicNow.attack) * this.paramAtkFollowHeroes[this.idHr] * patkHr;
			this.atkHrNext += this.atkHrNext * GameManager.InfoTalent[8][GameManager.levelTalent[8]] / 100f;
			this.arpNext = (this.InfoHeroesBasicNext.armorpenetration - this.InfoHeroesBasicNow.armorpenetration) * this.paramArpFollowHeroes[this.idHr] * parp;
			this.critNext = (this.InfoHeroesBasicNext.critrate - this.InfoHeroesBasicNow.critrate) * this.paramCritFollowHeroes[this.idHr] * pCrit;
			this.textMeshInfoNext[0].text = "+" + Math.Round(this.atkHrNext, 4).ToString();
			this.textMeshInfoNext[1].text = "+0";
			this.textMeshInfoNext[2].text = "+" + Math.Round(this.critNext, 4).ToString();
			this.textMeshInfoNext[3].text = "+" + Math.Round(this.arpNext, 4).ToString();
		}
		else
		{
			for (int i = 0; i < this.textMeshInfoNext.Length; i++)
			{
				this.textMeshInfoNext[i].gameObject.SetActive(false);
			}
		}
	}

	private void SettextWhenHeroesLock()
	{
		this.LockHeroes.SetActive(true);
		this.allSkill.SetActive(false);
		this.InfoHeroesBasicNow = ReadDataController.ds.GetHeroBasicsAtLevel(1);
		this.textMeshLevel.text = "Lv: 1";
		this.textMeshLevel.Commit();
		// Locked heroes show level-1 base stats scaled only by the hero factors, with no star,
		// item, skill or talent bonus and no next-level preview.
		this.atkHr = this.InfoHeroesBasicNow.attack * this.paramAtkFollowHeroes[this.idHr];
		this.atkSpeed = this.SpeedHero[this.idHr];
		this.arp = this.InfoHeroesBasicNow.armorpenetration * this.paramArpFollowHeroes[this.idHr];
		this.crit = this.InfoHeroesBasicNow.critrate * this.paramCritFollowHeroes[this.idHr];
		this.textMeshInfo[0].text = Math.Round(this.atkHr, 4).ToString();
		this.textMeshInfo[1].text = Math.Round(this.atkSpeed, 4).ToString();
		this.textMeshInfo[2].text = Math.Round(this.crit, 4).ToString();
		this.textMeshInfo[3].text = Math.Round(this.arp, 4).ToString();
		for (int i = 0; i < this.textMeshInfoNext.Length; i++)
		{
			this.textMeshInfoNext[i].gameObject.SetActive(false);
		}
	}

	private void OnclickBack()
	{
		AudioController.Instance.SoundButtonAll();
		// Steps to the previous of the 11 heroes, wrapping from 0 to 10. It then repeats the whole
		// refresh from Start, without the opening animation.
		this.idHr--;
		if (this.idHr < 0)
		{
			this.idHr = 10;
		}
		this.GetItem();
		this.SetSkeletonHeroes();
		this.SetInfoHeroes();
		if (GameManager.levelHero[this.idHr] >= 1)
		{
			this.SettextInfo();
		}
		else
		{
			this.SettextWhenHeroesLock();
		}
	}

	private void OnclickNext()
	{
		AudioController.Instance.SoundButtonAll();
		// Steps forward, wrapping from 10 back to 0.
		this.idHr++;
		if (this.idHr > 10)
		{
			this.idHr = 0;
		}
		this.GetItem();
		this.SetSkeletonHeroes();
		this.SetInfoHeroes();
		if (GameManager.levelHero[this.idHr] >= 1)
		{
			this.SettextInfo();
		}
		else
		{
			this.SettextWhenHeroesLock();
		}
	}

	public void OnclickUpgradeLevelHr()
	{
		AudioController.Instance.SoundButtonAll();
		// Allowed only for an owned hero below level 100, whose level is also below the castle
		// level. Missing coins, a castle cap, the level limit and an unowned hero each show their
		// own notice type.
		if (GameManager.levelHero[this.idHr] < 100 && GameManager.levelHero[this.idHr] >= 1)
		{
			if (GameManager.levelHero[this.idHr] < GameManager.levelCastle)
			{
				if (GameManager.totalCoin >= this.price)
				{
					AudioController.Instance.SoundSuccess();
					// Coins are taken at the price cached before the level goes up. SetpriceHero
					// then recomputes the price for the new next level.
					GameManager.totalCoin -= this.price;
					UnityEngine.Object.Instantiate(Resources.Load("Effect/EffHero"), this.skeletonHeroes.gameObject.transform.position, Quaternion.identity);
					GameManager.levelHero[this.idHr]++;
					this.SettextInfo();
					this.SetpriceHero();
					this.systemHero.GetComponent<SystemHeroesController>().SetHeroAgain(this.idHr);
				}
				else
				{
					this.ShowNotifice(5);
				}
			}
			else
			{
				this.ShowNotifice(1);
			}
		}
		else if (GameManager.levelHero[this.idHr] == 100)
		{
			this.ShowNotifice(4);
		}
		else
		{
			this.ShowNotifice(9);
		}
		if (GameManager.Tutorial == 5)
		{
			this._tutorial.transform.position = this.btnEvovel.position;
		}
	}

	public void OnclickEvolve()
	{
		AudioController.Instance.SoundButtonAll();
		if (GameManager.levelHero[this.idHr] >= 1)
		{
			// Below five stars, evolving spends priceStone and raises the star level.
			// SetInfoHeroes then redraws the frame, stars and skill locks and caches the next
			// stone cost.
			if (GameManager.levelStarHero[this.idHr] < 5)
			{
				if (GameManager.soulStone[this.idHr] >= this.priceStone)
				{
					AudioController.Instance.SoundSuccess();
					GameManager.soulStone[this.idHr] -= this.priceStone;
					GameManager.levelStarHero[this.idHr]++;
					UnityEngine.Object.Instantiate(Resources.Load("Effect/EffHero"), this.skeletonHeroes.gameObject.transform.position, Quaternion.identity);
					this.SetInfoHeroes();
					this.SettextInfo();
					this.systemHero.GetComponent<SystemHeroesController>().SetHeroAgain(this.idHr);
				}
				else
				{
					this.ShowNotifice(7);
				}
			}
			else if (GameManager.soulStone[this.idHr] >= 0)
			{
				AudioController.Instance.SoundDiamond();
				// At five stars every stored soul stone converts to 10 diamonds each (7 stones
				// give 70) and the count resets to 0.
				GameManager.totalDiamond += GameManager.soulStone[this.idHr] * 10;
				GameManager.soulStone[this.idHr] = 0;
				this.SetSoulStones();
			}
		}
		else
		{
			this.ShowNotifice(9);
		}
		if (GameManager.Tutorial == 6 && this._tutorial != null)
		{
			this._tutorial.transform.position = this.btnclose.gameObject.transform.position;
		}
	}

	private void OnclickUpgradeSkill()
	{
		AudioController.Instance.SoundButtonAll();
		// Opens the skill upgrade window at this panel's position and hands it this panel and the
		// current hero index.
		GameObject upgradeSkill = UnityEngine.Object.Instantiate(Resources.Load("SelectMap/UpgradeSkill"), base.transform.position, Quaternion.identity) as GameObject;
		upgradeSkill.GetComponent<UpgradeSkillController>()._InfoHeroes = base.gameObject;
		upgradeSkill.GetComponent<UpgradeSkillController>().idHr = this.idHr;
	}

	private void ShowNotifice(int _type)
	{
		// Spawns the notice prefab at this panel's x position, y 0 and z -4, and sets which
		// message type it shows.
		GameObject notice = UnityEngine.Object.Instantiate<GameObject>(this.Noti, new Vector3(base.transform.position.x, 0f, -4f), Quaternion.identity);
		notice.GetComponent<NotificeController>().type = _type;
	}
}
