/*
 * Shows one mission row of a repeating reward ladder. The row's target and payout come from the
 * reward level that follows the number of rewards already claimed, and its button is enabled only
 * once the mission's progress reaches the target. Claiming pays coins for mission types 0 to 2 or
 * diamonds for type 3, raises the claim count and redraws the row.
 */
using System;
using UnityEngine;

public class BonusMissionController : MonoBehaviour
{
	public int typeOfMission;

	public tk2dTextMesh texhMeshCoin;

	public tk2dTextMesh texhMeshnameMission;

	public tk2dTextMesh textMeshProgress;

	public tk2dTextMesh textMeshReceive;

	public GameObject buttonReceive;

	public SystemMissionController _systemMission;

	private int allNumber;

	private int Bonuscoin;

	private RewardData _rewardData;

	private void OnEnable()
	{
		this.SetBonusCoinAndProgress();
		this.SetTextAndSprite();
	}

	private void OnclickReceive()
	{
		AudioController.Instance.SoundButtonAll();
		if (this.typeOfMission < 3)
		{
			GameManager.totalCoin += this.Bonuscoin;
			this._systemMission.InstanceReward(0, this.Bonuscoin);
		}
		else
		{
			GameManager.totalDiamond += this.Bonuscoin;
			this._systemMission.InstanceReward(1, this.Bonuscoin);
		}
		// The claim count rises after the payout, so the amount paid belongs to the current level.
		// The refresh then loads the next level's target and reward.
		GameManager.receive[this.typeOfMission]++;
		this.SetBonusCoinAndProgress();
		this.SetTextAndSprite();
		this._systemMission.SetPointRed();
	}

	private void SetTextAndSprite()
	{
		// After 120 claims the row is shown as finished, and its button stays off whatever the
		// progress.
		if (GameManager.receive[this.typeOfMission] < 120)
		{
			if (GameManager.progressMission[this.typeOfMission] >= this.allNumber)
			{
				this.buttonReceive.GetComponent<tk2dSprite>().SetSprite("summonbut");
				this.buttonReceive.GetComponent<Collider>().enabled = true;
			}
			else
			{
				this.buttonReceive.GetComponent<tk2dSprite>().SetSprite("yilingbut");
				this.buttonReceive.GetComponent<Collider>().enabled = false;
			}
			this.textMeshReceive.text = "Receive";
			this.texhMeshCoin.text = "X " + this.Bonuscoin.ToString();
			this.texhMeshCoin.Commit();
			this.textMeshProgress.text = string.Concat(new object[]
			{
				"Progress : ",
				GameManager.progressMission[this.typeOfMission],
				" / ",
				this.allNumber
			});
		}
		else
		{
			this.textMeshReceive.text = "Max";
			// The Max state prints the target on both sides rather than the stored progress.
			this.textMeshProgress.text = string.Concat(new object[]
			{
				"Progress : ",
				this.allNumber,
				" / ",
				this.allNumber
			});
			this.buttonReceive.GetComponent<tk2dSprite>().SetSprite("yilingbut");
			this.buttonReceive.GetComponent<Collider>().enabled = false;
		}
		this.SettextName();
	}

	private void SetBonusCoinAndProgress()
	{
		if (GameManager.receive[this.typeOfMission] < 120)
		{
			// Levels run from 1 to 120: with 0 claims level 1 is read, with 119 claims level 120,
			// and from 120 claims on level 120 is held.
			this._rewardData = ReadDataController.ds.GetRewardAtLevel(GameManager.receive[this.typeOfMission] + 1);
		}
		else
		{
			this._rewardData = ReadDataController.ds.GetRewardAtLevel(120);
		}
		// Each mission type reads its own pair of target and payout from the same reward level.
		switch (this.typeOfMission)
		{
		case 0:
			this.allNumber = this._rewardData.tongguan;
			this.Bonuscoin = this._rewardData.tongguanjl;
			break;
		case 1:
			this.allNumber = this._rewardData.starNum;
			this.Bonuscoin = this._rewardData.starNumjl;
			break;
		case 2:
			this.allNumber = this._rewardData.killOrc;
			this.Bonuscoin = this._rewardData.killOrcjl;
			break;
		case 3:
			this.allNumber = this._rewardData.skillnum;
			this.Bonuscoin = this._rewardData.skillnumjl;
			break;
		}
	}

	private void SettextName()
	{
		switch (this.typeOfMission)
		{
		case 0:
			this.texhMeshnameMission.text = "Passed " + this.allNumber + " stage";
			break;
		case 1:
			this.texhMeshnameMission.text = "Got " + this.allNumber + " stars";
			break;
		case 2:
			this.texhMeshnameMission.text = "Killed " + this.allNumber + " monsters";
			break;
		case 3:
			this.texhMeshnameMission.text = "Use skill " + this.allNumber + " times";
			break;
		}
		this.texhMeshnameMission.Commit();
	}
}
