/*
 * Totem picker shown before a stage. It rolls one of six totems that differs from the current
 * GameManager.idTotem, shows that totem's name, level and percent, and drops its sprite in from
 * above. Change rolls again. Attack hands control to the gameplay UI and destroys the picker.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class SystemStartController : MonoBehaviour
{
    /// <summary>
    /// Indexed by totem id 0–5, in parallel with desTotem.
    /// </summary>
    private string[] nameTotem = { "Mana", "Windfury", "Golden", "Flametongue", "Rockhide", "Wrath" };
    private string[] desTotem = { "MP increased by ", "The speed of castle and heroes increased by ", "Gold dropoed increased by "
                                , "Attack of castle and heroes increased by ", "Armor of castle increased by ", "Armor penetration of castle and crit chance of heroes increased by "};

    public tk2dSprite spriteTotem;
    public tk2dTextMesh textMeshDesTotem;
    public tk2dTextMesh textMeshNameTotem;
    public tk2dTextMesh textMeshLevelTotem;
    public GameObject _UIGamePlay;

    void Start()
    {
        //random totem
        randomTotemStart();
    }

    //random totem in game play
    void randomTotemStart()
    {
        // Random.Range with int bounds excludes the top, so this gives 0–5. A match makes the
        // method call itself to roll again, so the stored totem always differs from the one
        // before.
        int randomTotem = Random.Range(0, 6);
        if (randomTotem == GameManager.idTotem)
        {
            randomTotemStart();
        }
        else
        {
            // Stored globally; the win and lose screens read idTotem == 2 to add the gold bonus.
            GameManager.idTotem = randomTotem;
            spriteTotem.SetSprite(GameManager.nameSpriteTotem[GameManager.idTotem]);
            textMeshNameTotem.text = nameTotem[GameManager.idTotem];
            textMeshNameTotem.Commit();
            textMeshLevelTotem.text = "Lv:" + GameManager.levelTotem[GameManager.idTotem].ToString();
            textMeshLevelTotem.Commit();
            // The percent comes from the totem's level-1 entry, so level 3 reads entry 2.
            textMeshDesTotem.text = desTotem[GameManager.idTotem] + GameManager.InfoTotem[GameManager.idTotem][GameManager.levelTotem[GameManager.idTotem] - 1].ToString() + "%";
            textMeshDesTotem.Commit();
            // The sprite starts at local y 5 and slides to world y 0 over 0.25 s.
            spriteTotem.gameObject.transform.localPosition = new Vector3(0, 5, 0);
            spriteTotem.transform.DOMoveY(0, 0.25f).SetEase(Ease.Linear);
            
        }
    }

    void OnclickChange()
    {
        AudioController.Instance.SoundButtonAll();
        randomTotemStart();
    }

    void OnclickAttack()
    {
        AudioController.Instance.SoundButtonAll();
        _UIGamePlay.GetComponent<UIGamePlayController>().AfterSelectTotem();
        Destroy(gameObject);
    }
}
