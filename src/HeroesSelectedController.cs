/*
 * Shows the hero assigned to battle slot idBattle, with its portrait, star frame and level.
 */
using UnityEngine;

public class HeroesSelectedController : MonoBehaviour
{
	public int idBattle;

	public tk2dSprite spriteFrame;

	public tk2dSprite spriteHero;

	public tk2dTextMesh textMeshlevel;

	private string[] nameFrame = new string[]
	{
		"Herosbg1",
		"Herosbg2",
		"Herosbg3",
		"Herosbg4",
		"Herosbg5"
	};

	/// <summary>
	/// Indexed by hero id, so the order must match the hero ids used in GameManager.
	/// </summary>
	private string[] nameIconHr = new string[]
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

	public void SetHeroesSelected()
	{
		// The slot maps to a hero id, and that id indexes the icon, star and level tables. The
		// frame index is the star level minus 1; for example, 5 stars use "Herosbg5".
		this.spriteHero.SetSprite(this.nameIconHr[GameManager.allHeroBattle[this.idBattle]]);
		this.spriteFrame.SetSprite(this.nameFrame[GameManager.levelStarHero[GameManager.allHeroBattle[this.idBattle]] - 1]);
		this.textMeshlevel.text = GameManager.levelHero[GameManager.allHeroBattle[this.idBattle]].ToString();
		this.textMeshlevel.Commit();
	}
}
