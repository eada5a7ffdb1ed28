/*
 * Loops one endless DOTween animation chosen by typeMove: 0 turns about z through -360 degrees
 * every 0.2 seconds, 1 bobs 0.15 units up and back every half second, 2 fades the sprite out and
 * in, and any other value turns through +360 degrees.
 */
using DG.Tweening;
using UnityEngine;

public class RotateController : MonoBehaviour
{
	public int typeMove;

	private void Start()
	{
		if (typeMove == 0)
		{
			base.transform.DORotate(new Vector3(0f, 0f, -360f), 0.2f, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Restart);
		}
		else if (typeMove == 1)
		{
			base.transform.DOMoveY(base.transform.position.y + 0.15f, 0.5f).SetLoops(-1, LoopType.Yoyo);
		}
		else if (typeMove == 2)
		{
			base.GetComponent<tk2dSprite>().DOFade(0f, 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		}
		else
		{
			base.transform.DORotate(new Vector3(0f, 0f, 360f), 0.2f, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Restart);
		}
	}
}
