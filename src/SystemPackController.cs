/*
 * Pack offer popup. Buying starts the in-app purchase for typePack 0 or 1, then has the battle
 * board in _SelectMapCon redraw its pack offers and closes itself. Any other typePack buys nothing
 * but still refreshes and closes.
 */
using UnityEngine;
using DG.Tweening;

public class SystemPackController : MonoBehaviour {
    public int typePack;
    public GameObject _SelectMapCon;

    void Start () {
		
	}
	void OnclickClose () {
        Destroy(gameObject);
	}
    void OnclickBuyPack()
    {
        switch (typePack)
        {
            case 0:
                InappController.Buy("com.privirex.heroes.defender.premium.aasimarpackage");
                break;
            case 1:
                InappController.Buy("com.privirex.heroes.defender.premium.destinypackage");
                break;
            default:
                break;
        }
        _SelectMapCon.GetComponent<SystemBattleController>().SetPack();
        OnclickClose();
    }
}
