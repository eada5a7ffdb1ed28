using UnityEngine;

/// <summary>
/// The castle. Its HP and defense, and its crossbow's attack, crit, armor penetration and speed,
/// come from the castle level, the items' bonuses and the castle talents (0 to 5 and 7).
/// </summary>
public class CastleController : MonoBehaviour
{
    public CrossbowController crossbow;
    public UIGamePlayController _UIGamePlay;
    public tk2dClippedSprite clipHP;
    private float maxHP;
    private float curHP;
    private float defense;
    private bool isLose;

    void Start()
    {
        TownGrade info = ReadDataController.ds.GetTownGradeAtLevel(GameManager.levelCastle);
        maxHP = info.maxhp + GameManager.HPCastle + GameManager.InfoTalent[4][GameManager.levelTalent[4]];
        maxHP += maxHP * GameManager.InfoTalent[7][GameManager.levelTalent[7]] / 100;
        curHP = maxHP;
        defense = info.defense + GameManager.DefCastle;
        defense += defense * GameManager.InfoTalent[5][GameManager.levelTalent[5]] / 100;
        crossbow.damageCrossbow = (int)(info.attack + GameManager.AtkCastle);
        crossbow.damageCrossbow += crossbow.damageCrossbow * GameManager.InfoTalent[0][GameManager.levelTalent[0]] / 100;
        crossbow.critRate = GameManager.InfoTalent[1][GameManager.levelTalent[1]];
        crossbow.armorPene = GameManager.InfoTalent[2][GameManager.levelTalent[2]];
        crossbow.timeAttack -= crossbow.timeAttack * GameManager.InfoTalent[3][GameManager.levelTalent[3]] / 100;
        SetClipHP();
    }

    /// <summary>
    /// An enemy's hit: dodged by DodgeCastle percent, else cut to 100 / (100 + defense) of it, the
    /// Rockhide totem (4) raising the defense by its percent.
    /// </summary>
    public void get_hit(int damage)
    {
        if (isLose || Random.Range(0, 100f) < GameManager.DodgeCastle)
        {
            return;
        }
        float def = defense;
        if (GameManager.idTotem == 4)
        {
            def += def * GameManager.InfoTotem[4][GameManager.levelTotem[4] - 1] / 100;
        }
        curHP -= damage * 100 / (100 + def);
        SetClipHP();
        if (curHP <= 0)
        {
            isLose = true;
            _UIGamePlay.Lose();
        }
    }

    void SetClipHP()
    {
        clipHP.ClipRect = new Rect(-1f + curHP / maxHP, 0, 1, 1);
    }

    // 3 stars with two thirds of the HP left or more, 2 with a third, else 1.
    public int checkStar()
    {
        if (curHP * 3 >= maxHP * 2)
        {
            return 3;
        }
        else if (curHP * 3 >= maxHP)
        {
            return 2;
        }
        return 1;
    }

    // Hero 8's skill: heals a fifth of the HP.
    public void BuffHPCastle()
    {
        curHP += maxHP / 5;
        if (curHP > maxHP)
        {
            curHP = maxHP;
        }
        SetClipHP();
    }

    public void SetAttackSpeedAgain()
    {
        crossbow.SetAttackSpeedCrossBowAgain();
    }

    public void SetAttackAgain()
    {
        crossbow.SetDmgCrossBowAgain();
    }
}
