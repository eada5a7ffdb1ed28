/*
 * Animates a dropped pickup toward its counter on the HUD and credits it when it arrives. Start
 * finds the target by tag: type 2 uses posMP and every other type uses posCoin. It then schedules
 * AfterOneSecond after a random 0.55–0.65 s pause. That method plays a sound for types 0 and 1 and
 * tweens the object linearly for 0.35 s. The completion callback adds number to coins, diamonds or
 * MP, then destroys the object.
 */
using UnityEngine;
using DG.Tweening;

public class AllDropController : MonoBehaviour {
    public int type;
    public int number;
    private GameObject posCoin;
    private GameObject posMP;
    private GameObject _UIGamePlay;

	// Use this for initialization
	void Start () {
        if(type == 2)
        {
            posMP = GameObject.FindGameObjectWithTag("posMP");
        }
        else
        {
            posCoin = GameObject.FindGameObjectWithTag("posCoin");
        }
        _UIGamePlay = GameObject.FindGameObjectWithTag("UIGamePlay");
        Invoke("AfterOneSecond", Random.Range(0.55f, 0.65f));


    }

    void AfterOneSecond()
    {
        if(type == 2)
        {
            transform.DOMove(posMP.transform.position, 0.35f).SetEase(Ease.Linear).OnComplete(CompleteWay2);
        }
        else
        {
            if (type == 0)
            {
                AudioController.Instance.SoundCoin();
            }
            else if (type == 1)
            {
                AudioController.Instance.SoundDiamond();
            }
            transform.DOMove(posCoin.transform.position, 0.35f).SetEase(Ease.Linear).OnComplete(CompleteWay);
        }

    }

    void CompleteWay()
    {
        
        // Types other than 0, 1 and 2 still fly to posCoin, but this method credits nothing for
        // them before the object is destroyed.
        if(type == 0)
        {
            _UIGamePlay.GetComponent<UIGamePlayController>().ShowCoinStage(number);
            GameManager.totalCoin += number;

        }
        else if(type ==1)
        {
            GameManager.diamondInStage += number;
            GameManager.totalDiamond += number;
        }
        Destroy(this.gameObject);
    }

    void CompleteWay2()
    {
        _UIGamePlay.GetComponent<UIGamePlayController>().AddMP(number);
        Destroy(this.gameObject);
    }

}
