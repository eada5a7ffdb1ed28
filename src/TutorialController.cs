/*
 * Steps the tutorial each time the hand pointer is tapped, using GameManager.Tutorial as the stage
 * and GameManager.TutorialNoSave as the step within it. Each tap forwards a click to whichever
 * component on _target the current pair expects, such as a map stage, hero pick, chest, castle
 * upgrade or hero evolve. SetArrow places the pointing arrow on either side and bounces it in an
 * endless loop.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class TutorialController : MonoBehaviour
{
	public GameObject _target;

	public BoxCollider _box;

	public GameObject Arrow;

	private Tween _tween;

	/// <summary>
	/// Each matching branch returns, so one tap advances exactly one step. The counters are updated
	/// before the forwarded call, so the called method already sees the new step value.
	/// </summary>
	private void OnclickHandtutorial()
	{
		if (GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 0)
		{
			GameManager.TutorialNoSave++;
			this._target.GetComponent<SelectMapController>().OnclickStage(0);
			return;
		}
		if (GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 1)
		{
			GameManager.TutorialNoSave++;
			this._target.GetComponent<SystemBattleController>().CheckPickHero(0);
			return;
		}
		if (GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 2)
		{
			GameManager.TutorialNoSave++;
			this._target.GetComponent<SystemBattleController>().OnclickStart();
			return;
		}
		// This step does not change either counter, so further taps repeat the skill use until the
		// counters are changed outside this method.
		if (GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 3)
		{
			this._target.GetComponent<UIGamePlayController>().checkUseSkill(0);
			return;
		}
		if (GameManager.Tutorial == 1 && GameManager.TutorialNoSave == 0)
		{
			GameManager.TutorialNoSave++;
			this._target.GetComponent<SelectMapController>().LoadResource(5);
			return;
		}
		if (GameManager.Tutorial == 1 && GameManager.TutorialNoSave == 1)
		{
			// Step values of 10 and above are used while a chest, castle or hero panel is open,
			// which keeps them apart from the map steps 0..3 of the same stage. Stage 2 then runs
			// 10, 11, 0, 1, 2.
			GameManager.TutorialNoSave = 10;
			this._target.GetComponent<SystemChestController>().checkChest(0);
			return;
		}
		if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 10)
		{
			GameManager.TutorialNoSave++;
			this._target.GetComponent<BonusChestController>().OnclickOK();
			return;
		}
		if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 11)
		{
			GameManager.TutorialNoSave = 0;
			this._target.GetComponent<SystemChestController>().OnclickClose();
			return;
		}
		if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 0)
		{
			GameManager.TutorialNoSave++;
			this._target.GetComponent<SelectMapController>().OnclickStage(1);
			return;
		}
		if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 1)
		{
			GameManager.TutorialNoSave++;
			this._target.GetComponent<SystemBattleController>().CheckPickHero(1);
			return;
		}
		if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 2)
		{
			GameManager.TutorialNoSave++;
			this._target.GetComponent<SystemBattleController>().OnclickStart();
			return;
		}
		if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 0)
		{
			GameManager.TutorialNoSave++;
			this._target.GetComponent<SelectMapController>().LoadResource(3);
			return;
		}
		// The stage is advanced here, and the step is set to 10, so the next tap (stage 4, step
		// 10) closes the castle panel and then resets the step to 0.
		if (GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 1)
		{
			GameManager.Tutorial++;
			GameManager.TutorialNoSave = 10;
			this._target.GetComponent<SystemCastleController>().OnclickUpgrade();
			return;
		}
		if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 10)
		{
			GameManager.TutorialNoSave = 0;
			this._target.GetComponent<SystemCastleController>().OnclickClose();
			return;
		}
		if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 0)
		{
			GameManager.TutorialNoSave++;
			this._target.GetComponent<SelectMapController>().LoadResource(0);
			return;
		}
		if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 1)
		{
			GameManager.TutorialNoSave++;
			this._target.GetComponent<SystemHeroesController>().checkHeroes(0);
			return;
		}
		if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 2)
		{
			// The step is set to 2 instead of 0, so the first tap in stage 5 lands directly on the
			// evolve branch while the hero panel is still open.
			GameManager.Tutorial++;
			GameManager.TutorialNoSave = 2;
			this._target.GetComponent<InfoHeroesController>().OnclickUpgradeLevelHr();
			return;
		}
		if (GameManager.Tutorial == 5 && GameManager.TutorialNoSave == 0)
		{
			GameManager.TutorialNoSave++;
			this._target.GetComponent<SelectMapController>().LoadResource(0);
			return;
		}
		if (GameManager.Tutorial == 5 && GameManager.TutorialNoSave == 1)
		{
			GameManager.TutorialNoSave++;
			this._target.GetComponent<SystemHeroesController>().checkHeroes(0);
			return;
		}
		if (GameManager.Tutorial == 5 && GameManager.TutorialNoSave == 2)
		{
			GameManager.Tutorial++;
			GameManager.TutorialNoSave = 10;
			this._target.GetComponent<InfoHeroesController>().OnclickEvolve();
			return;
		}
		if (GameManager.Tutorial == 6 && GameManager.TutorialNoSave == 10)
		{
			GameManager.TutorialNoSave++;
			this._target.GetComponent<InfoHeroesController>().OnclickClose();
			return;
		}
		if (GameManager.Tutorial == 6 && GameManager.TutorialNoSave == 11)
		{
			// Stage 10 matches no branch, so later taps do nothing.
			GameManager.Tutorial = 10;
			this._target.GetComponent<SystemHeroesController>().OnclickClose();
		}
	}

	/// <summary>
	/// Ignores taps on the hand's collider for 1.1 s, then accepts them again.
	/// </summary>
	private IEnumerator CloseBox()
	{
		this._box.enabled = false;
		yield return new WaitForSeconds(1.1f);
		this._box.enabled = true;
		yield break;
	}

	/// <summary>
	/// Stops the previous bounce before starting a new one, so two loops never drive the arrow's x
	/// at once. Type 0 starts the arrow at x 1.7, flipped, and bounces it between 1.7 and 1.2. Any
	/// other type mirrors this on the left, between -1.7 and -1.2, with normal scale.
	/// </summary>
	public void SetArrow(int type)
	{
		this._tween.Kill(false);
		if (type == 0)
		{
			this.Arrow.transform.localPosition = new Vector3(1.7f, 0f, 0f);
			this.Arrow.GetComponent<tk2dSprite>().scale = new Vector3(-1f, 1f, 1f);
			this._tween = this.Arrow.transform.DOLocalMoveX(1.2f, 0.5f, false).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		}
		else
		{
			this.Arrow.transform.localPosition = new Vector3(-1.7f, 0f, 0f);
			this.Arrow.GetComponent<tk2dSprite>().scale = new Vector3(1f, 1f, 1f);
			this._tween = this.Arrow.transform.DOLocalMoveX(-1.2f, 0.5f, false).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		}
	}
}
