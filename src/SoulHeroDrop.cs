using System;
using System.Collections.Generic;
using UnityEngine;

public class SoulHeroDrop : MonoBehaviour
{
	public int typeItemDrop;

	public tk2dSprite spriteItem;

	public tk2dTextMesh textMeshNumber;

	private List<int> ownedHeroes = new List<int>();

	/// <summary>
	/// Only type 0 awards a random soul. Other types just display what SetShow is given.
	/// </summary>
	private void Start()
	{
		if (typeItemDrop == 0)
		{
			ownedHeroes.Clear();
			int i = 0;
			while (i < GameManager.levelHero.Length)
			{
				if (GameManager.levelHero[i] > 0)
				{
					ownedHeroes.Add(i);
				}
				i++;
			}
			SetData();
			textMeshNumber.text = "x1";
		}
	}

	private void SetData()
	{
		// The integer Random.Range excludes the upper bound. At least one hero must be unlocked,
		// or ownedHeroes is empty and indexing throws.
		int index = UnityEngine.Random.Range(0, ownedHeroes.Count);
		// The soul is counted both as this run's drop and in the player's stock.
		GameManager.SoulDrop[ownedHeroes[index]]++;
		GameManager.soulStone[ownedHeroes[index]]++;
		spriteItem.SetSprite(GameManager.nameIconHr[ownedHeroes[index]]);
	}

	public void SetShow(int type, int number)
	{
		spriteItem.SetSprite(GameManager.nameIconHr[type]);
		textMeshNumber.text = "x" + number;
	}
}
