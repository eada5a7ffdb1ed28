/*
 * Runs a loading screen: it clears the castle and per-hero bonus totals kept in GameManager, fills
 * a clipped progress bar over about 1.2 seconds, then loads the next scene. When typeOfLoading is
 * 1, it also adds up the bonuses of every item carried by the heroes chosen for battle before
 * GamePlay loads. GetItem walks the battle slots and each hero's item slots. SetItemBag fetches
 * the base stats for an item's level into the shared equipBasic field. CheckDesFollowTypeItem then
 * scales those stats by a per-type multiplier and adds them to castle-wide or per-hero totals.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingController : MonoBehaviour
{
	public tk2dClippedSprite clipBar;

	/// <summary>
	/// Share of the bar added per tick, in hundredths of the clip rect's width; 60 ticks of
	/// 1.665/100 move x by 0.999 in all.
	/// </summary>
	private float clipStep;

	/// <summary>
	/// 0 loads SelectMap, and 1 applies item bonuses and loads GamePlay; any other value fills the
	/// bar but loads nothing.
	/// </summary>
	public int typeOfLoading;

	private HeroesBag heroesBag;

	/// <summary>
	/// Base stats of the item being applied right now; SetItemBag writes it just before
	/// CheckDesFollowTypeItem reads it.
	/// </summary>
	private EquipmentBase equipBasic;

	private ItemController item;

	/// <summary>
	/// Multiplier per item type, indexed by the type used in CheckDesFollowTypeItem, so its 35
	/// entries line up with cases 0 to 34.
	/// </summary>
	private float[] paramFollowItem = new float[35]
	{
		0.825f, 1.155f, 1.65f, 0.495f, 1.65f, 2.475f, 1.65f, 1.65f, 1.65f, 0.825f,
		0.825f, 0.65f, 0.65f, 0.65f, 1.3f, 1.3f, 0.65f, 1.3f, 0.65f, 1f,
		1f, 1f, 1f, 0.75f, 1f, 0.65f, 0.65f, 0.65f, 0.65f, 0.65f,
		0.65f, 0.65f, 0.65f, 0.65f, 0.65f
	};

	private void Start()
	{
		GameManager.isMSGamePlay = false;
		// WaitForSeconds runs on scaled time, so a time scale left at 0 would keep the bar from
		// ever finishing.
		Time.timeScale = 1f;
		// The bonus totals are built with +=, so they are zeroed here for every loading type
		// before GetItem adds to them.
		GameManager.DefCastle = 0f;
		GameManager.HPCastle = 0f;
		GameManager.DodgeCastle = 0f;
		GameManager.AtkCastle = 0f;
		GameManager.RepelCastle = 0f;
		int i = 0;
		// All four hero arrays are walked with AtkHeroes.Length, so the other three must be at
		// least as long.
		while (i < GameManager.AtkHeroes.Length)
		{
			GameManager.AtkHeroes[i] = 0f;
			GameManager.CritHeroes[i] = 0f;
			GameManager.ArmorPenetrationHeroes[i] = 0f;
			GameManager.DesArmorHeroes[i] = 0f;
			i++;
		}
		clipStep = 1.665f;
		// StartCoroutine runs only up to the first wait, so GetItem below finishes long before the
		// scene change about 1.7 seconds later.
		StartCoroutine(EndLoading());
		if (typeOfLoading == 1)
		{
			GetItem();
		}
	}

	private IEnumerator EndLoading()
	{
		int i = 0;
		while (i < 60)
		{
			yield return new WaitForSeconds(0.02f);
			// Only x moves; y, width and height are rewritten as 0, 1 and 1 on each tick.
			clipBar.ClipRect = new Rect(clipBar.ClipRect.x + clipStep / 100f, 0f, 1f, 1f);
			i++;
		}
		yield return new WaitForSeconds(0.5f);
		if (typeOfLoading == 0)
		{
			SceneManager.LoadScene("SelectMap");
		}
		else if (typeOfLoading == 1)
		{
			SceneManager.LoadScene("GamePlay");
		}
	}

	private void GetItem()
	{
		int i = 0;
		// A slot holding -1 is empty; any other entry is a hero id, used both to find that hero's
		// bag and as the index into the per-hero arrays.
		while (i < GameManager.allHeroBattle.Length)
		{
			if (GameManager.allHeroBattle[i] != -1)
			{
				heroesBag = DataController.GetListBagByIDHero(GameManager.allHeroBattle[i]);
				// The six item slots are handled alike, and -1 means that slot holds no item.
				if (heroesBag.IDItem1 != -1)
				{
					item = DataController.GetListItemBagByID(heroesBag.IDItem1);
					SetItemBag(item.LevelItem, item.TypeOfItem, GameManager.allHeroBattle[i]);
				}
				if (heroesBag.IDItem2 != -1)
				{
					item = DataController.GetListItemBagByID(heroesBag.IDItem2);
					SetItemBag(item.LevelItem, item.TypeOfItem, GameManager.allHeroBattle[i]);
				}
				if (heroesBag.IDItem3 != -1)
				{
					item = DataController.GetListItemBagByID(heroesBag.IDItem3);
					SetItemBag(item.LevelItem, item.TypeOfItem, GameManager.allHeroBattle[i]);
				}
				if (heroesBag.IDItem4 != -1)
				{
					item = DataController.GetListItemBagByID(heroesBag.IDItem4);
					SetItemBag(item.LevelItem, item.TypeOfItem, GameManager.allHeroBattle[i]);
				}
				if (heroesBag.IDItem5 != -1)
				{
					item = DataController.GetListItemBagByID(heroesBag.IDItem5);
					SetItemBag(item.LevelItem, item.TypeOfItem, GameManager.allHeroBattle[i]);
				}
				if (heroesBag.IDItem6 != -1)
				{
					item = DataController.GetListItemBagByID(heroesBag.IDItem6);
					SetItemBag(item.LevelItem, item.TypeOfItem, GameManager.allHeroBattle[i]);
				}
			}
			i++;
		}
	}

	private void SetItemBag(int level, int typeItem, int idHero)
	{
		// equipBasic is a field rather than a return value, so this lookup must come before the
		// call that reads it.
		equipBasic = ReadDataController.ds.GetEquipmentBaseAtLevel(level);
		CheckDesFollowTypeItem(typeItem, idHero);
	}

	private void CheckDesFollowTypeItem(int type, int idHr)
	{
		// Each case adds a base stat times paramFollowItem[type] to castle totals, the hero's own
		// slot, or both; for example, type 1 with attack 100 adds 115.5 to AtkHeroes[idHr]. Types
		// outside 0 to 34 add nothing.
		switch (type)
		{
		case 0:
			// Castle totals are shared by all heroes, so items from several heroes stack here.
			GameManager.DefCastle += equipBasic.defense * paramFollowItem[type];
			GameManager.HPCastle += equipBasic.addHp * paramFollowItem[type];
			break;
		case 1:
			GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
			GameManager.DesArmorHeroes[idHr] += equipBasic.defense * paramFollowItem[type];
			break;
		case 2:
			GameManager.HPCastle += equipBasic.addHp * paramFollowItem[type];
			GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
			break;
		case 3:
			GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
			break;
		case 4:
			GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
			break;
		case 5:
			GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
			break;
		case 6:
			GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
			break;
		case 7:
			GameManager.DefCastle += equipBasic.defense * paramFollowItem[type];
			break;
		case 8:
			GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
			break;
		case 9:
			GameManager.AtkCastle += equipBasic.attack * paramFollowItem[type];
			GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
			break;
		case 10:
			GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
			GameManager.ArmorPenetrationHeroes[idHr] += equipBasic.armorpenetration * paramFollowItem[type];
			break;
		case 11:
			GameManager.HPCastle += equipBasic.addHp * paramFollowItem[type];
			GameManager.AtkCastle += equipBasic.attack * paramFollowItem[type];
			break;
		case 12:
			GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
			GameManager.ArmorPenetrationHeroes[idHr] += equipBasic.armorpenetration * paramFollowItem[type];
			GameManager.DesArmorHeroes[idHr] += equipBasic.defense * paramFollowItem[type];
			break;
		case 13:
			GameManager.HPCastle += equipBasic.addHp * paramFollowItem[type];
			GameManager.DodgeCastle += equipBasic.avoid * paramFollowItem[type];
			break;
		case 14:
			GameManager.HPCastle += equipBasic.addHp * paramFollowItem[type];
			break;
		case 15:
			GameManager.DefCastle += equipBasic.defense * paramFollowItem[type];
			break;
		case 16:
			GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
			GameManager.CritHeroes[idHr] += equipBasic.critrate * paramFollowItem[type];
			break;
		case 17:
			GameManager.DefCastle += equipBasic.defense * paramFollowItem[type];
			break;
		case 18:
			GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
			GameManager.ArmorPenetrationHeroes[idHr] += equipBasic.armorpenetration * paramFollowItem[type];
			break;
		case 19:
			GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
			break;
		case 20:
			GameManager.HPCastle += equipBasic.addHp * paramFollowItem[type];
			break;
		case 21:
			// RepelCastle is built from the armorpenetration stat, as it is in cases 29 and 34.
			GameManager.RepelCastle += equipBasic.armorpenetration * paramFollowItem[type];
			break;
		case 22:
			GameManager.DesArmorHeroes[idHr] += equipBasic.defense * paramFollowItem[type];
			break;
		case 23:
			GameManager.CritHeroes[idHr] += equipBasic.critrate * paramFollowItem[type];
			break;
		case 24:
			GameManager.DefCastle += equipBasic.defense * paramFollowItem[type];
			break;
		case 25:
			GameManager.AtkCastle += equipBasic.attack * paramFollowItem[type];
			GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
			break;
		case 26:
			GameManager.ArmorPenetrationHeroes[idHr] += equipBasic.armorpenetration * paramFollowItem[type];
			break;
		case 27:
			GameManager.ArmorPenetrationHeroes[idHr] += equipBasic.armorpenetration * paramFollowItem[type];
			break;
		case 28:
			GameManager.AtkHeroes[idHr] += equipBasic.attack * paramFollowItem[type];
			break;
		case 29:
			GameManager.RepelCastle += equipBasic.armorpenetration * paramFollowItem[type];
			break;
		case 30:
			GameManager.HPCastle += equipBasic.addHp * paramFollowItem[type];
			break;
		case 31:
			GameManager.ArmorPenetrationHeroes[idHr] += equipBasic.armorpenetration * paramFollowItem[type];
			break;
		case 32:
			GameManager.CritHeroes[idHr] += equipBasic.critrate * paramFollowItem[type];
			break;
		case 33:
			GameManager.DefCastle += equipBasic.defense * paramFollowItem[type];
			break;
		case 34:
			GameManager.RepelCastle += equipBasic.armorpenetration * paramFollowItem[type];
			break;
		}
	}
}
