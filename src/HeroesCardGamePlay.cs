/*
 * Runs one hero card slot. Start reads the hero assigned to the slot, shows its icon, star frame
 * and level, sets its cooldown from a table reduced by talent 13, and asks the UI to spawn that
 * hero. A click disables the collider and shows the mask for timeCooldown seconds. Meanwhile
 * CountTime counts the number down and shrinks the mask in steps of one hundredth of the cooldown.
 */
using System.Collections;
using UnityEngine;

public class HeroesCardGamePlay : MonoBehaviour
{
    public int typeOfCard;
    public float timeCooldown;

    public GameObject Layermask;
    public GameObject Full;

    public tk2dSprite spriteFrame;
    public tk2dSprite spriteHero;
    public tk2dTextMesh textMeshLevel;
    public tk2dTextMesh textmeshNumber;

    public BoxCollider collider;
    public UIGamePlayController UIGamePlay;

    string[] nameFrame = {"Herosbg1", "Herosbg2", "Herosbg3", "Herosbg4", "Herosbg5"};
    string[] nameIconHr = {"AlleriaHead", "ZeusHead", "RexxarHead", "MiranaNightshadeHead", "YurneroHead", "PandaHead", 
    "MissFortuneHead", "CrystalMaidenHead", "PuristThunderwrathHead", "DemonHunterHead", "TraxexHead"};
    /// <summary>
    /// Base cooldown in seconds for each hero type, before the talent reduction.
    /// </summary>
    float[] timeCoolDownallHeroes ={18f, 22f, 15f, 25f, 22f, 16f, 26f, 25f, 25f, 15f, 22f};

    int countStart;
    float count;

    void Start(){

        // A value of -1 marks an empty slot: the frame is hidden and no hero is spawned.
        if (GameManager.allHeroBattle[typeOfCard] != -1){
            timeCooldown = timeCoolDownallHeroes[GameManager.allHeroBattle[typeOfCard]];
            // The cast truncates to whole seconds. For example, 22 s with a talent value of 10
            // gives 19.8, which becomes 19.
            timeCooldown = (int)(timeCooldown - timeCooldown * GameManager.InfoTalent[13][GameManager.levelTalent[13]] / 100);            
            GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
            spriteHero.SetSprite(nameIconHr[GameManager.allHeroBattle[typeOfCard]]);
            spriteFrame.SetSprite(nameFrame[GameManager.levelStarHero[GameManager.allHeroBattle[typeOfCard]]-1]);
            textMeshLevel.text = GameManager.levelHero[GameManager.allHeroBattle[typeOfCard]].ToString();
            textMeshLevel.Commit();
            //-----Instance Heroes
            UIGamePlay.InstanceHeroes(GameManager.allHeroBattle[typeOfCard], typeOfCard);
        }else {
            spriteFrame.gameObject.SetActive(false);
        }      
    }

    /// <summary>
    /// CancelInvoke stops a countdown already in progress. Starting at timeCooldown+1 makes the
    /// first displayed number the full cooldown.
    /// </summary>
    public void OnclickCard(){
        CancelInvoke("CountTime");
        count = timeCooldown + 1;
        CountTime();
        StartCoroutine(CooldownBox());
        GameManager.progressMission[3] ++;
    }

    IEnumerator CooldownBox(){
        collider.enabled = false;
        Layermask.SetActive(true);
        Full.SetActive(false);
        yield return new WaitForSeconds(timeCooldown);
        Full.SetActive(true);
        Layermask.SetActive(false);
        collider.enabled = true;
    }

    void CountTime(){
        textmeshNumber.text = ((int)count).ToString();
        textmeshNumber.Commit();
        // Removing one hundredth of the cooldown every hundredth of the cooldown lowers count by
        // about one per second. For example, a 20 s cooldown steps 0.2 every 0.2 s.
        count -= timeCooldown/100;
        Layermask.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0, - 1 + count/timeCooldown, 1, 1);
        // The countdown stops once count falls to 1 or below, and CooldownBox restores the card on
        // its own timer.
        if ( count > 1) {
            Invoke("CountTime", timeCooldown/100);
        }else {
            CancelInvoke("CountTime");
        }
    }
}
