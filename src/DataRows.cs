// Rows of the tables that ReadDataController reads from Resources/Data.

// Mission targets and rewards for a mission level (coins, or diamonds for skillnum).
public class RewardData
{
    public int level, tongguan, tongguanjl, starNum, starNumjl, killOrc, killOrcjl, skillnum, skillnumjl;
}

public class HeroBasics
{
    public int level, attack, armorpenetration, critrate;
}

// attack and attack2 are the skills' extra damage fractions; friend* multiply the hero's stats.
public class SkillBasics
{
    public int level;
    public float attack, attack2, friendattack, friendarmorpenetration, friendcritrate, friendattackspeed;
}

// Coins that take each hero to this level.
public class BuyHeroRank
{
    public int level, Alleria, Zeus, Rexxar, MiranaNightshade, Yurnero, Panda, MissFortune, CrystalMaiden, PuristThunderwrath, DemonHunter, Traxex;
}

public class EquipmentBase
{
    public int level, attack, defense, addHp, armorpenetration, critrate, avoid;
}

// The castle and its crossbow at a level; gold is the price of reaching it.
public class TownGrade
{
    public int level, attack, defense, maxhp, gold;
}

// Coins that raise a skill from this level, by skill slot.
public class BuySkillRank
{
    public int level, skillgold1, skillgold2, skillgold3;
}

// A wave entry: when (seconds from the start) and where (lane) an enemy comes, and its stats.
public class level1
{
    public int wave, time, line, maxhp, attack, armor, gold, mp;
    public string actortype;
    public float speed, attackspeed;
}

// The goblin mine's wave.
public class level2 : level1 { }

// The dragon waves.
public class level3 : level1 { }
