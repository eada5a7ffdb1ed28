/*
 * Shop board for coins or diamonds, chosen by typeShop: 0 means coins and any other value means
 * diamonds. On start it scales the board in and sets each of the three price buttons to the
 * matching sprite. A buy tap maps the button index 0 to 2 and the shop type to one in-app product.
 * Closing saves all game data before the object is destroyed.
 */
using UnityEngine;
using DG.Tweening;
public class SystemShopController : MonoBehaviour {
    public int typeShop;
    public tk2dSprite[] spriteCoin;
    public GameObject board;
    public BoxCollider btnclose;
    /// <summary>
    /// Both name arrays have three entries indexed like spriteCoin, so SetSprite reads past them if
    /// spriteCoin has more than three items.
    /// </summary>
    private string[] nameSpriteCoin = new string[] { "25coin", "128coinen", "328coinen" },
                                         nameSpriteDiamond = new string[] { "25diamond", "128diamonden", "328diamonden" };

    void Start () {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        SetSprite();
    }
    public void RestorePurchase()
    {
        // The restore request is passed straight to InappController.
        InappController.RestorePurchases();
    }
    public void OnclickClose()
    {
        AudioController.Instance.SoundButtonAll();
        btnclose.enabled = false;
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
    }
    void Delete()
    {
        // Saving runs when the close tween completes, so it covers any purchases made while the
        // board was open.
        SaveGameController.SaveAllGame();
        Destroy(gameObject);
    }
    void SetSprite()
    {
        for(int i = 0; i < spriteCoin.Length; i++)
        {
            if (typeShop == 0)
            {
                spriteCoin[i].SetSprite(nameSpriteCoin[i]);
            }
            else
            {
                spriteCoin[i].SetSprite(nameSpriteDiamond[i]);
            }
        }
    }
    public void OnclickBuy(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAll();
        int index = uiitem.gameObject.GetComponent<IndexController>().index;
        // Indices outside 0 to 2 fall to the default and buy nothing.
        switch (index)
        {
            case 0:
                if (typeShop == 0)
                {
                    InappController.Buy("com.privirex.heroes.defender.premium.1500coin");
                }
                else
                {
                    InappController.Buy("com.privirex.heroes.defender.premium.250diamond");
                }
                break;
            case 1:
                if (typeShop == 0)
                {
                    InappController.Buy("com.privirex.heroes.defender.premium.9000coin");
                }
                else
                {
                    InappController.Buy("com.privirex.heroes.defender.premium.1500diamond");
                }
                break;
            case 2:
                if (typeShop == 0)
                {
                    InappController.Buy("com.privirex.heroes.defender.premium.20000coin");
                }
                else
                {
                    InappController.Buy("com.privirex.heroes.defender.premium.3500diamond");
                }
                break;
            default:
                break;
        }
    }
}
