/*
 * Controls one hero unit in battle. SetDataHeroes turns level, star, skill and talent tables into
 * an attack interval, damage, armor penetration and crit rate. Each frame Update box-casts to the
 * right for a living enemy and starts an attack animation once the interval has passed. The shots
 * come from the Spine animation events: "attack" and "attack2" spawn bullets or area hits, and any
 * other event name runs the hero's skill. AnimationComplete resets the timer and busy flags and
 * rolls the value that picks attack2. An item read once at Start swaps the basic bullet or adds
 * effects to attack2, and curTime and curDmg keep base copies of the interval and damage so they
 * can be restored.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;
using Spine;


public class HeroesBattleGameplay : MonoBehaviour
{
    public SkeletonAnimation skeletonHeroes;
    /// <summary>
    /// Built in Start to exclude only the Bullet and Castle layers, so the box cast can hit
    /// anything else.
    /// </summary>
    LayerMask targetMask;
    /// <summary>
    /// Holds the latest box-cast result, refreshed every frame while the game runs. Showbullet,
    /// Skill, SkillMiss and ShowThunder aim at its collider, or at the point (5,0,0) when there is
    /// no living target.
    /// </summary>
    RaycastHit2D hit;
    public Transform pointAttack;
    HeroBasics InfoHeroesBasicNow;
    /// <summary>
    /// Supplies the skill multiplier "attack" used by the skill event and by KillAllEnemy(1).
    /// </summary>
    SkillBasics InfoSkillBasic1;
    /// <summary>
    /// Loaded only when the hero has at least three stars, and read only inside SetDataHeroes.
    /// </summary>
    SkillBasics InfoSkillBasic2;
    /// <summary>
    /// Supplies the "attack2" multiplier used by attack2 bullets and by KillAllEnemy(0).
    /// </summary>
    SkillBasics InfoSkillBasic3;
    HeroesBag heroesBag;
    ItemController item;

    [Space]
    public GameObject bulletPrefab;
    public GameObject bullet2Prefab;
    public GameObject skillPrefab;
    public GameObject bulletReduceArmor;
    public GameObject bulletFreeze;
    public GameObject bulletCheat;
    public GameObject _UIGamePlay;
    [Space]
    bool isSkill;
    /// <summary>
    /// Set when an attack animation starts and cleared when any animation completes, so a second
    /// swing cannot start mid-animation.
    /// </summary>
    bool isattack;
    bool ishaveCrit;
    /// <summary>
    /// isItem is true for item types 1 and 2, which replace the basic bullet. isItem2 is true for
    /// types 0, 3, 4 and 6 and up, which run checkSpecialItem on attack2.
    /// </summary>
    bool isItem;
    bool isItem2;
    /// <summary>
    /// Both flags are set by items 10 and 8 in checkSpecialItem and are passed to every later
    /// attack2 bullet.
    /// </summary>
    bool isRepelEnemy;
    bool isSockEnemy;
    [Space]
    public int typeHeroes;
    /// <summary>
    /// Rolled from 0 to 9 after each attack or skill. A value of 9 makes the next attack an attack2
    /// at five stars. It is set to 0 after an attack2.
    /// </summary>
    int randomAtk;
    /// <summary>
    /// Limits the attack2 sound to once per animation. AnimationComplete clears it.
    /// </summary>
    int count;
    int countHit;
    /// <summary>
    /// damageHero is the live damage and curDmg is its base copy. Item 4 multiplies damageHero for
    /// one attack2, and it is restored from curDmg afterward.
    /// </summary>
    int damageHero;
    int curDmg;
    int damageReduce;
    float arp;
    /// <summary>
    /// Seconds since the last attack or skill animation finished. It is compared against
    /// timeAttack.
    /// </summary>
    float current_time;
    float distance;
    float critRate;
    /// <summary>
    /// timeAttack is the seconds between attacks and curTime is its base copy. Item 3 halves
    /// timeAttack from curTime and AfterSpecial restores it.
    /// </summary>
    public float timeAttack;
    float curTime;      

    //----------SET DATA HEROES
    int[] atkFollowStar = {0, 200, 400, 600, 1000};
    /// <summary>
    /// These two arrays and atkFollowStar are indexed by star level minus one, so the star level
    /// must be between 1 and 5.
    /// </summary>
    int[] arpCritFollowStar = {0, 2, 2, 2, 2};
    /// <summary>
    /// These per-hero tables and the one below have 11 entries each, indexed by typeHeroes, so
    /// typeHeroes must be between 0 and 10.
    /// </summary>
    float[] paramAtkFollowHeroes = {1.1f, 1f, 1.66f, 1.56f, 1.716f, 1.77f, 1.56f, 1.155f, 1.21f, 1.625f, 1.44f};
    float[] paramCritFollowHeroes = {1.1f, 0.8f, 1f, 1.2f, 1.2f, 1.28f, 1.2f, 0.8f, 0.8f, 1.24f, 1.2f};
    float[] paramArpFollowHeroes = {1f, 1f, 1.64f, 1.76f, 1.6f, 1.88f, 1.6f, 1.1f, 1.2f, 1.6f, 1.36f};
    /// <summary>
    /// Base seconds between attacks for each hero, before the skill and talent reductions.
    /// </summary>
    float[] SpeedHero = {0.85f, 1.15f, 0.9f, 0.85f, 0.85f, 0.9f, 0.85f, 1.2f, 1f, 0.7125f, 0.8f};  
    string[] nameSpriteItem = {"meiken1", "anmie1", "bingyan1", "fengkuangmianju1", "tiantangzhiji1", "shengjian1", "yangdao1", 
    "xiwa1", "suiguchui1", "leishen1", "shengzhezhigong1"};

    void Start(){
        // This placeholder is overwritten by SetDataHeroes two lines later.
        timeAttack = 1.0f;
        // ORs the two layer bits together and inverts them, leaving every other layer in the mask.
        targetMask = ~ (( 1 << LayerMask.NameToLayer("Bullet") ) | ( 1 << LayerMask.NameToLayer("Castle") ) );

        SetDataHeroes();
        SetItemRed();
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps handlers from being added twice when
    /// the object is re-enabled.
    /// </summary>
    void OnEnable(){
        skeletonHeroes.state.Complete += AnimationComplete;
        skeletonHeroes.state.Event += ActiveSkill;
    }
    void OnDisable(){
        skeletonHeroes.state.Complete -= AnimationComplete;
        skeletonHeroes.state.Event -= ActiveSkill;
    }

    /// <summary>
    /// An IDItem1 of -1 means the hero holds no item. Otherwise an icon is spawned 1.5 units above
    /// the hero, named by item type. Type 5 shows an icon but sets neither flag.
    /// </summary>
    void SetItemRed(){
        heroesBag = DataController.GetListBagByIDHero(typeHeroes);
        if (heroesBag.IDItem1 != -1){
            item = DataController.GetListItemBagByID(heroesBag.IDItem1);
            GameObject itemOnHead = Instantiate(Resources.Load("ItemOnHead")) as GameObject;
            // Parenting the icon makes it follow the hero.
            itemOnHead.transform.parent = transform;
            itemOnHead.transform.localPosition = new Vector3(0, 1.5f, 0);
            itemOnHead.GetComponent<tk2dSprite>().SetSprite(nameSpriteItem[this.item.TypeOfItem]);
            if (this.item.TypeOfItem == 1 || this.item.TypeOfItem == 2){
                isItem = true;
            }else if (this.item.TypeOfItem == 0 || this.item.TypeOfItem == 3 || this.item.TypeOfItem == 4 || this.item.TypeOfItem > 5){
                isItem2 = true;
            }
        }
    }

    public void SetDataHeroes(){
        float percentParamSkillAtk = 1f;
        float percentParamSkillAtkSpeed = 1f;
        float percentParamSkillArmorPene = 1f;
        float percentParamSkillCircRate = 1f;

        InfoHeroesBasicNow = ReadDataController.ds.GetHeroBasicsAtLevel(GameManager.levelHero[typeHeroes]);
        InfoSkillBasic1 = ReadDataController.ds.GetSkillBasicAtLevel((int)GameManager.levelSkilHero[typeHeroes].x);
        InfoSkillBasic3 = ReadDataController.ds.GetSkillBasicAtLevel((int)GameManager.levelSkilHero[typeHeroes].z);

        // At three stars or more, the second skill raises one stat, chosen per hero and often with
        // an extra factor. Heroes 7 and 8 get no change here.
        if(GameManager.levelStarHero[typeHeroes] >= 3){
            InfoSkillBasic2 = ReadDataController.ds.GetSkillBasicAtLevel((int)GameManager.levelSkilHero[typeHeroes].y);
            if (typeHeroes == 3 || typeHeroes == 4){
                percentParamSkillAtk = InfoSkillBasic2.friendattack;
                if (typeHeroes == 3) {percentParamSkillArmorPene = InfoSkillBasic2.friendarmorpenetration * 0.92f;}
            }else if ( typeHeroes == 0){
                percentParamSkillAtk = InfoSkillBasic2.friendattack * 1.05f;
            }else if ( typeHeroes == 1){
                percentParamSkillArmorPene = InfoSkillBasic2.friendarmorpenetration;
            }else if (typeHeroes == 2){
                percentParamSkillCircRate = InfoSkillBasic2.friendcritrate * 1.186f;
            }else if (typeHeroes == 5){
                percentParamSkillArmorPene = InfoSkillBasic2.friendarmorpenetration;
            }else if (typeHeroes == 6){
                percentParamSkillAtk = InfoSkillBasic2.friendattack * 1.2f;
            }else if (typeHeroes == 9){
                percentParamSkillAtkSpeed = InfoSkillBasic2.friendattackspeed;
            }else if (typeHeroes == 10){
                percentParamSkillAtk = InfoSkillBasic2.friendattack * 0.95f;
                percentParamSkillArmorPene = InfoSkillBasic2.friendarmorpenetration;
            }
        }

        // For example, hero 9 with a speed factor of 1 and a talent value of 20 gives 0.7125,
        // minus 20 percent, which is 0.57 seconds.
        timeAttack = SpeedHero[typeHeroes] * percentParamSkillAtkSpeed;
        timeAttack -= timeAttack * GameManager.InfoTalent[11][GameManager.levelTalent[11]] / 100;
        curTime = timeAttack;
        // Worked example: attack 100 at two stars adds atkFollowStar[1]=200. Hero 1 with factor 1
        // gives 300, plus a flat AtkHeroes of 20 gives 320. A talent value of 10 then adds 10
        // percent of 300, or 30, for 350.
        damageHero = (int)((InfoHeroesBasicNow.attack + atkFollowStar[GameManager.levelStarHero[typeHeroes]-1]) * paramAtkFollowHeroes[typeHeroes] * percentParamSkillAtk + GameManager.AtkHeroes[typeHeroes]);
        // This talent bonus is a percentage of the scaled attack only, so the flat AtkHeroes bonus
        // is not multiplied.
        int damageHeroByTalent = (int)((InfoHeroesBasicNow.attack + atkFollowStar[GameManager.levelStarHero[typeHeroes]-1]) * paramAtkFollowHeroes[typeHeroes] * percentParamSkillAtk * GameManager.InfoTalent[8][GameManager.levelTalent[8]] / 100);
        damageHero += damageHeroByTalent;
        // Snapshot of the final damage, used to undo item 4's temporary boost.
        curDmg = damageHero;
        // Armor penetration and crit rate add the star bonus before scaling, then add flat
        // per-hero and talent bonuses.
        arp = (InfoHeroesBasicNow.armorpenetration + arpCritFollowStar[GameManager.levelStarHero[typeHeroes]-1]) * paramArpFollowHeroes[typeHeroes] * percentParamSkillArmorPene + GameManager.ArmorPenetrationHeroes[typeHeroes] + GameManager.InfoTalent[10][GameManager.levelTalent[10]];
        critRate = (InfoHeroesBasicNow.critrate + arpCritFollowStar[GameManager.levelStarHero[typeHeroes]-1]) * paramCritFollowHeroes[typeHeroes] * percentParamSkillCircRate + GameManager.CritHeroes[typeHeroes] + GameManager.InfoTalent[9][GameManager.levelTalent[9]];
        damageReduce = (int)GameManager.DesArmorHeroes[typeHeroes];

    }

    /// <summary>
    /// Each call reduces the current interval again, so two calls compound. The totem level is used
    /// minus one, so it must be at least 1.
    /// </summary>
    public void SetTimeHeroAgain(){
        timeAttack -= timeAttack * GameManager.InfoTotem[1][GameManager.levelTotem[1]-1] / 100;
        curTime = timeAttack;
    }
    /// <summary>
    /// Each call raises the current damage by the totem percentage and refreshes curDmg. Repeated
    /// calls compound.
    /// </summary>
    public void SetDamageHeroAgain(){
        damageHero += damageHero * GameManager.InfoTotem[3][GameManager.levelTotem[3]-1] / 100;
        curDmg = damageHero;
    }
    void Update () {
        if (!GameManager.isStop){
            // Sweeps a box 0.1 wide and 5 tall for 8.5 units to the right of pointAttack, ignoring
            // the layers excluded by targetMask.
            hit = Physics2D.BoxCast (pointAttack.position, new Vector2 (0.1f, 5), 0, Vector2.right, 8.5f, targetMask);
            current_time += Time.deltaTime;
            if (!isSkill) {
                if (hit.collider != null && !hit.collider.gameObject.GetComponentInParent<EnemyController>().isDeath){
                    if (current_time >= timeAttack && !isattack) {
                        isattack = true;
                        // When randomAtk is 9 at five stars, attack2 plays. Otherwise the plain
                        // attack plays.
                        if (randomAtk < 9 ){
                            SetAnim("attack", false);
                        }else {
                            if (GameManager.levelStarHero[typeHeroes] >= 5){
                                SetAnim("attack2", false);
                            }else {
                                SetAnim("attack", false);
                            }
                        }         
                    }else if (current_time < timeAttack){
                        SetAnim("stand", true);
                    }
                }else if (!isattack) {          
                    SetAnim("stand", true);            
                }
            }
        }else {
            // While the game is stopped the hero only stands, and the cast and timer are not
            // updated.
            SetAnim("stand", true);
        }       
    }

    void AnimationComplete (TrackEntry entry) {
        if (entry.Animation.name == "attack" || entry.Animation.name == "attack2" || entry.Animation.name == "skill"){
            // Random.Range with int arguments excludes the top value, giving 0 to 9, so attack2
            // has a 1 in 10 chance. Forcing 0 after attack2 prevents two in a row.
            if (entry.Animation.name == "attack2") {randomAtk = 0;}
            else {randomAtk = Random.Range(0, 10);}          
            // The timer is reset only after attack, attack2 or skill, so completions of the
            // looping stand animation do not delay attacks.
            current_time = 0;
        }
        // This runs on every completed animation, looping stand included. It also clears count,
        // which the attack2 sound guard uses.
        count = 0;
        isSkill = false;
        isattack = false;
    }
    /// <summary>
    /// Spine animation events trigger all the damage. Any event name other than attack or attack2
    /// is treated as the hero's skill.
    /// </summary>
    void ActiveSkill (TrackEntry entry, Spine.Event e ) {
        if (e.Data.name == "attack"){
            checkSound(0);
            // Items 1 and 2 replace the basic bullet with the armor-reduce or freeze prefab,
            // keeping the same damage and force.
            if (!isItem){
                Showbullet(2, new Vector3(0.6f, 0.4f, 0f) , bulletPrefab, 750f, false, false);
            }else {
                if (item.TypeOfItem == 1) {Showbullet(2, new Vector3(0.6f, 0.4f, 0f) , bulletReduceArmor, 750f, false, false);}
                else if (item.TypeOfItem == 2) {Showbullet(2, new Vector3(0.6f, 0.4f, 0f) , bulletFreeze, 750f,  false, false);}
            }
        }else if (e.Data.name == "attack2"){
            // Keeps the attack2 sound to one play when an animation fires several attack2 events.
            if (count == 0) {checkSound(1); count++;}
            // Hero 6's attack2 is a visual volley plus delayed area hits, and it skips the item
            // effects.
            if (typeHeroes == 6){
                StartCoroutine(Showbullet2MissforTurn());
                StartCoroutine(CauseDmgAndSock());
            }else {
                // Runs before the bullet, so item 4's multiplied damage and the flags set by items
                // 8 and 10 apply to this same shot.
                if (isItem2) {checkSpecialItem();} 
                if (typeHeroes != 4){                    
                    Showbullet(0, new Vector3(0.6f, 0.4f, 0f) , bullet2Prefab, 750f, isRepelEnemy, isSockEnemy);
                }else {
                    // Hero 4 hits every enemy in range at once instead of firing a bullet.
                    KillAllEnemy(0);
                }
                // Item 4's fivefold damage is for this attack2 alone.
                damageHero = curDmg;
            }
        }else {
            // Example for hero 7: damageHero 350 with a skill attack of 0.5 gives 525. Integer
            // math then gives 525*2/3 = 350.
            switch (typeHeroes) {
            case 0:Showbullet(1, new Vector3(0.6f, 0.4f, 0f) , skillPrefab, 1000f, false, false);break;
            case 1:SkillMiranaOrZeus();break;
            case 2:Showbullet(1, Vector3.zero , skillPrefab, 650f, false, false);break;
            case 3:SkillMiranaOrZeus();break;
            case 4:Skill((int)(damageHero + damageHero * InfoSkillBasic1.attack));break;
            case 5:Skill((int)(damageHero + damageHero * InfoSkillBasic1.attack));break;
            case 6:StartCoroutine(SkillMiss());break;
            case 7:Skill((int)(damageHero + damageHero * InfoSkillBasic1.attack) * 2/3);break;             
            // Hero 8's skill deals no damage and heals the castle through the UI controller.
            case 8:_UIGamePlay.GetComponent<UIGamePlayController>().BuffHPCastle();break;
            case 9:Skill((int)(damageHero + damageHero * InfoSkillBasic1.attack)); break;
            case 10:StartCoroutine(ShowSkillTraxex()); StartCoroutine(CauseDmgAndSockTraxex()); break;
            }            
        }
    }
    /// <summary>
    /// type 0 plays the attack sound, 1 the attack2 sound, and any other value the skill sound.
    /// Hero 6 plays one clip for every type, and hero 3 uses the SoundHeroWinAtk2 clip for attack2.
    /// </summary>
    void checkSound(int type) {
        switch(typeHeroes) {
            case 0: {
                if (type == 0){ AudioController.Instance.SoundHeroWinAtk1();}
                else if (type == 1){{ AudioController.Instance.SoundHeroWinAtk2();}}
                else {AudioController.Instance.SoundHeroWinSkill();}    
                break;
            }
            case 1:{
                if (type == 0){ AudioController.Instance.SoundHeroZeusAtk1();}
                else if (type == 1){{ AudioController.Instance.SoundHeroZeusAtk2();}}
                else {AudioController.Instance.SoundHeroZeusSkill();}   
                break;
            }
            case 2:{
                if (type == 0){ AudioController.Instance.SoundHeroRexxaAtk1();}
                else if (type == 1){{ AudioController.Instance.SoundHeroRexxaAtk2();}}
                else {AudioController.Instance.SoundHeroRexxaSkill();}   
                break;
            }
            case 3:{
                if (type == 0){ AudioController.Instance.SoundHeroMiranaAtk1();}
                else if (type == 1){{ AudioController.Instance.SoundHeroWinAtk2();}}
                else {AudioController.Instance.SoundHeroMiranaSkill();}   
                break;
            }
            case 4:{
                if (type == 0){ AudioController.Instance.SoundHeroYurAtk1();}
                else if (type == 1){{ AudioController.Instance.SoundHeroYurAtk2();}}
                else {AudioController.Instance.SoundHeroYurSkill();}   
                break;
            }
            case 5:{
                if (type == 0){ AudioController.Instance.SoundHeroPandaAtk1();}
                else if (type == 1){{ AudioController.Instance.SoundHeroPandaAtk2();}}
                else {AudioController.Instance.SoundHeroPandaSkill();}   
                break;
            }
            case 6:{
                AudioController.Instance.SoundHeroMissAtk1();
                break;
            }
            case 7:{
                if (type == 0){ AudioController.Instance.SoundHeroRylaiAtk1();}
                else if (type == 1){{ AudioController.Instance.SoundHeroRylaiAtk2();}}
                else {AudioController.Instance.SoundHeroRylaiSkill();}   
                break;
            }
            case 8:{
                if (type == 0){ AudioController.Instance.SoundHeroOmniAtk1();}
                else if (type == 1){{ AudioController.Instance.SoundHeroOmniAtk2();}}
                else {AudioController.Instance.SoundHeroOmniSkill();}   
                break;
            }
            case 9:{
                if (type == 0){ AudioController.Instance.SoundHeroDemonAtk1();}
                else if (type == 1){{ AudioController.Instance.SoundHeroDemonAtk2();}}
                else {AudioController.Instance.SoundHeroDemonSkill();}   
                break;
            }
            case 10:{
                if (type == 0){ AudioController.Instance.SoundHeroTraxexAtk1();}
                else if (type == 1){{ AudioController.Instance.SoundHeroTraxexAtk2();}}
                else {AudioController.Instance.SoundHeroTraxexSkill();}   
                break;
            }
        }
    }
    //--------------SKILLS
    public void UseSkill(){
        // The skill's effect fires later from the animation event. isSkill keeps Update from
        // overriding the skill animation until it completes.
        isSkill = true;
        SetAnim("skill", false);
        checkSound(2);
    }

    /// <summary>
    /// Restarting only when the name changes keeps the repeated stand calls from Update from
    /// resetting the loop every frame.
    /// </summary>
    void SetAnim(string name, bool loop){
        if (skeletonHeroes.AnimationName != name){
            skeletonHeroes.state.SetAnimation(0, name, loop);
        }
    }   

    /// <summary>
    /// AtkorSkill 0 scales damage by the attack2 multiplier and 1 by the skill multiplier; any
    /// other value uses plain damage. For example, damageHero 350 with attack2 0.8 gives 630. The
    /// aim is the target's position, or (5,0,0) with no living target.
    /// </summary>
    void Showbullet(int AtkorSkill, Vector3 posAdd, GameObject prefab, float force, bool aRepel, bool aSock){
        Vector2 dir;
        if ( hit.collider != null && !hit.collider.gameObject.GetComponentInParent<EnemyController>().isDeath) {
            dir = (Vector2)(hit.collider.transform.position - transform.position);
        }else {
            dir = (Vector2)(new Vector3(5, 0,0) - transform.position);
        }
        // Converts the direction to degrees around z so the bullet sprite faces its flight path.
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;    
        GameObject bullet = Instantiate(prefab, transform.position + posAdd, Quaternion.Euler(new Vector3(0, 0, angle)));
        // Normalizing the direction makes launch speed depend only on force, not on how far away
        // the target is.
        bullet.GetComponent<Rigidbody2D> ().AddForce(dir.normalized * force);
        if (AtkorSkill == 0) {bullet.GetComponent<BulletController>().damageBl = (int)(damageHero + damageHero * InfoSkillBasic3.attack2);}
        else if (AtkorSkill == 1) {bullet.GetComponent<BulletController>().damageBl = (int)(damageHero + damageHero * InfoSkillBasic1.attack);}
        else {bullet.GetComponent<BulletController>().damageBl = damageHero;}
        bullet.GetComponent<BulletController>().maxCritRate = critRate;
        bullet.GetComponent<BulletController>().dmgReduce = damageReduce;
        bullet.GetComponent<BulletController>().isRepel = aRepel;
        bullet.GetComponent<BulletController>().isSock = aSock;
        bullet.GetComponent<BulletController>().percentArp = arp;
        bullet.GetComponent<BulletController>().UIGamePlay = _UIGamePlay;
    }

    /// <summary>
    /// Spawns 16 bullets 0.03 s apart, about 0.48 s in all, at random points in a fixed rectangle.
    /// They get no damage values, and the hits come from CauseDmgAndSock.
    /// </summary>
    IEnumerator Showbullet2MissforTurn(){
        for (int i = 0; i < 16; i++)
        {            
            yield return new WaitForSeconds(0.03f);
            Instantiate(bullet2Prefab, new Vector3(Random.Range(-2.3f, 4.5f), Random.Range(-1.8f, 1.5f), 0), Quaternion.identity);
        }
    }

    /// <summary>
    /// The wait lets the visual volley start before the hits land. countHit is reset here because
    /// ShowSkillMissforTurn uses it as its counter.
    /// </summary>
    IEnumerator CauseDmgAndSock(){
        yield return new WaitForSeconds(0.15f);
        countHit = 0;
        ShowSkillMissforTurn();
    }
    /// <summary>
    /// After the visual lead-in, hits every enemy in range with the skill multiplier. KillAllEnemy
    /// also stuns them for 2 s for hero 10.
    /// </summary>
    IEnumerator CauseDmgAndSockTraxex(){
        yield return new WaitForSeconds(0.2f);
        KillAllEnemy(1);
    }
    /// <summary>
    /// Calls itself every 0.1 s while countHit is below 5, giving 5 hits over about 0.4 s.
    /// </summary>
    void ShowSkillMissforTurn(){
        if (countHit < 5){
            countHit++;
            KillAllEnemy(0);
            // Invoke calls the method by its string name, so renaming the method breaks this
            // repeat.
            Invoke("ShowSkillMissforTurn", 0.1f);
        }else {
            CancelInvoke("ShowSkillMissforTurn");
        }
    }

    /// <summary>
    /// Spawns 16 skill effects 0.02 s apart, about 0.32 s in all, at random points in the same
    /// rectangle as the attack2 volley.
    /// </summary>
    IEnumerator ShowSkillTraxex(){
        for (int i = 0; i < 16; i++)
        {            
            yield return new WaitForSeconds(0.02f);
            Instantiate(skillPrefab, new Vector3(Random.Range(-2.3f, 4.5f), Random.Range(-1.8f, 1.5f), 0), Quaternion.identity);
        }
    }
    /// <summary>
    /// Spawns the skill effect on the target, or at (5,0,0) with no living target, and hands it the
    /// damage and combat stats to apply itself.
    /// </summary>
    void Skill(int dmg){
        GameObject skillEffect;
        if ( hit.collider != null && !hit.collider.gameObject.GetComponentInParent<EnemyController>().isDeath) {
            skillEffect = Instantiate(skillPrefab, hit.collider.transform.position, Quaternion.identity);
        }else {
            skillEffect = Instantiate(skillPrefab, new Vector3(5, 0,0), Quaternion.identity);
        }
        skillEffect.GetComponent<CompleteSkeletonAnim>().damage = dmg;
        skillEffect.GetComponent<CompleteSkeletonAnim>().maxCritRate = critRate;
        skillEffect.GetComponent<CompleteSkeletonAnim>().dmgReduce = damageReduce;
        skillEffect.GetComponent<CompleteSkeletonAnim>().armorPene = arp;
    }

    /// <summary>
    /// critRate is a percentage compared with a uniform 0 to 100 roll. A critRate of 25 crits about
    /// one time in four, and 100 or more always crits.
    /// </summary>
    void randomCrit(){
        if (Random.Range(0f, 100f) < critRate){
            ishaveCrit = true;
        }else {
            ishaveCrit = false;
        }
    }

    /// <summary>
    /// Every living enemy in GameManager.AllEnemy gets its own crit roll and takes skill damage
    /// wherever it is on screen.
    /// </summary>
    void SkillMiranaOrZeus(){        
        for (int i = 0; i < GameManager.AllEnemy.Count; i++) {
            randomCrit();
            if (!GameManager.AllEnemy[i].GetComponent<EnemyController>().isDeath){
                Instantiate(skillPrefab, GameManager.AllEnemy[i].transform.position, Quaternion.identity);
                GameManager.AllEnemy[i].GetComponent<EnemyController>().get_hit((int)(damageHero + damageHero * InfoSkillBasic1.attack), ishaveCrit, damageReduce, arp);
            }
        }
    }
    /// <summary>
    /// Fires 10 waves 0.2 s apart, each of four bullets carrying half the skill damage. The force
    /// is dir2*80 without normalizing, so bullets aimed at farther targets fly faster.
    /// </summary>
    IEnumerator SkillMiss(){
        Vector2 dir;
        if ( hit.collider != null && !hit.collider.gameObject.GetComponentInParent<EnemyController>().isDeath) {
            dir = (Vector2)(hit.collider.transform.position - transform.position);
        }else {
            dir = (Vector2)(new Vector3(5, 0,0) - transform.position);
        }
        for (int j = 0; j < 10; j++)
        {       
            for (int i = 0; i < 4; i++){
                // For i from 0 to 3, the y offsets are +0.6, 0, -0.6 and -1.2, fanning the bullets
                // around the aim line.
                Vector2 dir2 = new Vector2(dir.x, dir.y + 0.6f -0.6f*i);               
                float angle = Mathf.Atan2(dir2.y, dir2.x) * Mathf.Rad2Deg;    
                GameObject bullet = Instantiate(bulletPrefab, transform.position + new Vector3(0.6f, 0.4f, 0f), Quaternion.Euler(new Vector3(0, 0, angle)));
                bullet.GetComponent<Rigidbody2D> ().AddForce(dir2 * 80);
                bullet.GetComponent<BulletController>().type = 0;
                bullet.GetComponent<BulletController>().damageBl = (int)((damageHero + damageHero * InfoSkillBasic1.attack)/2);
                bullet.GetComponent<BulletController>().maxCritRate = critRate;
                bullet.GetComponent<BulletController>().dmgReduce = damageReduce;
                bullet.GetComponent<BulletController>().percentArp = arp;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Hits every enemy left of x = 6.5. type 0 uses the attack2 multiplier and any other value
    /// uses the skill multiplier. Heroes 6 and 10 also stun for 1.5 s and 2 s.
    /// </summary>
    void KillAllEnemy(int type){
        for (int i = 0; i < GameManager.AllEnemy.Count; i++) {
            if (GameManager.AllEnemy[i].transform.position.x < 6.5f) {
                randomCrit();
                if (type == 0){
                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().get_hit((int)(damageHero + damageHero * InfoSkillBasic3.attack2), ishaveCrit, damageReduce, arp);
                }else {
                    GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().get_hit((int)(damageHero + damageHero * InfoSkillBasic1.attack), ishaveCrit, damageReduce, arp);
                }
                if (typeHeroes == 6) {GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Sock(1.5f); }
                else if (typeHeroes == 10) {GameManager.AllEnemy[i].gameObject.GetComponent<EnemyController>().Sock(2f);}
            }
        }
    }
   
    /// <summary>
    /// Item 3 halves the interval for 6 s. Item 4 multiplies damage by 5 for one attack2. Items 6
    /// and 7 add slow extra bullets, item 9 adds lightning, and items 8 and 10 set bullet flags.
    /// Item 0 has no case.
    /// </summary>
    void checkSpecialItem() {

        switch (item.TypeOfItem){
            // Halving from curTime rather than timeAttack means a second trigger keeps half the
            // base interval instead of a quarter.
            case 3: timeAttack = curTime/2; StartCoroutine(AfterSpecial());break; 
            case 4: damageHero = curDmg * 5; break;
            case 6: Showbullet(2, new Vector3(0.6f, 0.4f, 0f) , bulletCheat, 150f,  false, false); break;
            case 7: Showbullet(2, new Vector3(0.6f, 0.4f, 0f) , bulletFreeze, 120f, false, false);break;
            case 8: isSockEnemy = true;break;
            case 9: ShowThunder(); break;
            case 10: isRepelEnemy = true; break;
        }
    }
    IEnumerator AfterSpecial(){
        yield return new WaitForSeconds(6);
        timeAttack = curTime;
    }

    /// <summary>
    /// Lightning appears only on a living target in the cast and deals plain damage. With no target
    /// nothing happens.
    /// </summary>
    void ShowThunder(){
        if (hit.collider != null && !hit.collider.gameObject.GetComponentInParent<EnemyController>().isDeath) {
            GameObject thunderEffect = (GameObject) Instantiate(Resources.Load("Effect/EffThunder"), hit.collider.transform.position, Quaternion.identity);
            thunderEffect.GetComponent<CompleteSkeletonAnim>().damage = damageHero;
            thunderEffect.GetComponent<CompleteSkeletonAnim>().maxCritRate = critRate;
            thunderEffect.GetComponent<CompleteSkeletonAnim>().dmgReduce = damageReduce;
            thunderEffect.GetComponent<CompleteSkeletonAnim>().armorPene = arp;
        }
    }
}
