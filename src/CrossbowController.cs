/*
 * Aims a crossbow and fires arrows at a fixed interval. Update adds to a timer, aims at a box-cast
 * target in auto mode or at a touched point otherwise, and starts the Spine "attack" animation
 * once the timer passes timeAttack. The animation's "attack" event calls Shoot, which spawns one
 * to five arrows. When the animation completes, the timer resets and idle resumes. The castle
 * level sets the arrow count, which picks the skin and the arrow sprite.
 */
using UnityEngine;
using Spine;
using DG.Tweening;
using Spine.Unity;

public class CrossbowController : MonoBehaviour
{
    private LayerMask targetMask;
    private RaycastHit2D hit;
    public Transform pointAttack;
    Vector2 direction;
    public tk2dSprite spriteBaseArm;
    public SkeletonAnimation skeleton;
    string[] spriteArrow = { "arrow", "arrow2", "arrow3", "arrow4", "arrow5" };
    string[] nameSkin = { "Bow1", "Bow2", "Bow3", "Bow4", "Bow5" };

    int numberArrow;
    public int damageCrossbow;
    float current_time;
    public float timeAttack;
    public float critRate;
    public float numberrepel;
    public float armorPene;
    private bool haveRepel;
    bool isAttacking;

    public GameObject bulletPrefab;

    private Vector3 posLook;
    // Start is called before the first frame update
    void Start()
    {
        // Hits everything except the Bullet and Castle layers, so the box cast ignores projectiles
        // and the castle.
        targetMask = ~((1 << LayerMask.NameToLayer("Bullet")) | (1 << LayerMask.NameToLayer("Castle")));
        SetBaseArm();
        SetNumberArrow();

        // Arrows are fired by the animation event, not by Update, so the shot lines up with the
        // attack frame.
        skeleton.state.Complete += AnimComplete;
        skeleton.state.Event += ActiveSkill;
    }
    private void SetBaseArm()
    {
        // Below 25 uses armBase, 25–69 uses armBase2, and 70 or more uses armBase3.
        if (GameManager.levelCastle < 25)
        {
            spriteBaseArm.SetSprite("armBase");
        }
        else if (GameManager.levelCastle < 70)
        {
            spriteBaseArm.SetSprite("armBase2");
        }
        else
        {
            spriteBaseArm.SetSprite("armBase3");
        }
    }
    private void SetNumberArrow()
    {
        // For example, castle level 30 gives 3 arrows, which selects skin "Bow3" and sprite
        // "arrow3".
        if (GameManager.levelCastle < 10)
        {
            numberArrow = 1;
        }
        else if (GameManager.levelCastle < 25)
        {
            numberArrow = 2;
        }
        else if (GameManager.levelCastle < 45)
        {
            numberArrow = 3;
        }
        else if (GameManager.levelCastle < 70)
        {
            numberArrow = 4;
        }
        else
        {
            numberArrow = 5;
        }
        // numberArrow is 1–5, so numberArrow - 1 stays within the five-entry nameSkin and
        // spriteArrow arrays.
        skeleton.initialSkinName = nameSkin[numberArrow - 1];
        // Rebuilds the skeleton so the new initial skin takes effect.
        skeleton.Initialize(true);
    }
    // Update is called once per frame
    void Update()
    {
        if (!GameManager.isStop)
        {
            // Counts up while the game runs and is reset only in AnimComplete, so a cycle lasts
            // about timeAttack plus the attack animation's length.
            current_time += Time.deltaTime;
            if (UIGamePlayController.isAuto)
            {
                // Sweeps a 0.1 by 5 box 8 units to the right of pointAttack. The result is kept in
                // the field hit for Shoot to reuse.
                hit = Physics2D.BoxCast(pointAttack.position, new Vector2(0.1f, 5f), 0, Vector2.right, 8, targetMask);
                // With no live target, the animation is left as it is and the timer keeps growing.
                if (hit.collider != null && !hit.collider.gameObject.GetComponentInParent<EnemyController>().isDeath)
                {
                    LookAtPos(hit.collider.transform.position);
                    if (current_time > timeAttack)
                    {
                        SetAnimCrossbow("attack", false);
                    }
                    else
                    {
                        SetAnimCrossbow("idle", true);
                    }
                }
            }
            else
            {
                if (Input.touchCount > 0)
                {
                    Ray ray = Camera.main.ScreenPointToRay((Vector3)Input.GetTouch(0).position);
                    // Moves the ray origin to z = -5 before casting 20 units against the Default
                    // layer.
                    ray.origin = new Vector3(ray.origin.x, ray.origin.y, -5);
                    RaycastHit[] hits = Physics.RaycastAll(ray, 20, 1 << LayerMask.NameToLayer("Default"));
                    if (hits.Length != 0 && hits[0].collider.gameObject.name == "Arena" && ray.origin.x > -3f)
                    {
                        // Kept for Shoot, so in manual mode arrows go toward the last accepted
                        // touch point even after the finger lifts.
                        posLook = ray.origin;
                        LookAtPosNow(new Vector2(ray.origin.x, ray.origin.y));
                    }
                }
                // In manual mode the timer alone triggers attacks, whether or not there is a
                // touch.
                if (current_time > timeAttack)
                {
                    SetAnimCrossbow("attack", false);
                }
                else
                {
                    SetAnimCrossbow("idle", true);
                }
            }

        }
    }
    private void ActiveSkill(TrackEntry entry, Spine.Event e)
    {
        if (e.ToString() == "attack")
        {
            Shoot();
        }
    }
    private void AnimComplete(TrackEntry entry)
    {
        // Only the attack animation's completion resets the timer.
        if (entry.Animation.name == "attack")
        {
            current_time = 0;
            SetAnimCrossbow("idle", true);
        }
    }
    private void SetAnimCrossbow(string name, bool loop)
    {
        // Skips the call if the animation is already playing, so it is not restarted every frame.
        if (skeleton.AnimationName != name)
        {
            skeleton.state.SetAnimation(0, name, loop);
        }
    }
    public void SetDmgCrossBowAgain()
    {
        // Adds a percentage and compounds on each call. With a value of 20, damage goes 100 → 120
        // → 144. The totem level must be at least 1 because index level - 1 is used.
        damageCrossbow += (damageCrossbow * GameManager.InfoTotem[3][GameManager.levelTotem[3] - 1]) / 100;
    }
    public void SetAttackSpeedCrossBowAgain()
    {
        // Shortens the interval by a percentage. For example, 1.0 with a value of 10 becomes 0.9.
        timeAttack -= (timeAttack * GameManager.InfoTotem[1][GameManager.levelTotem[1] - 1]) / 100;
    }
    public void SetCritCrossBowAgain()
    {
        // The same totem value raises both crit rate and armor penetration.
        critRate += GameManager.InfoTotem[5][GameManager.levelTotem[5] - 1];
        armorPene += GameManager.InfoTotem[5][GameManager.levelTotem[5] - 1];
    }
    void Shoot()
    {
        AudioController.Instance.SoundCrossBow();
        // The sound plays even if there is no stored hit, in which case no arrows spawn.
        if (UIGamePlayController.isAuto)
        {
            if (hit.collider != null)
            {
                direction = hit.collider.transform.position - transform.position;
                LoadBullet(direction);
                if (numberArrow > 1)
                {
                    // The spread order is centre, +0.3, −0.3, −0.65, then +0.65. These offsets are
                    // added to the direction vector's y, so the angle change is smaller for
                    // distant targets.
                    Vector2 direction1 = direction + new Vector2(0, 0.3f);
                    LoadBullet(direction1);
                }
                if (numberArrow > 2)
                {
                    Vector2 direction1 = direction - new Vector2(0, 0.3f);
                    LoadBullet(direction1);
                }
                if (numberArrow > 3)
                {
                    Vector2 direction1 = direction - new Vector2(0, 0.65f);
                    LoadBullet(direction1);
                }
                if (numberArrow > 4)
                {
                    Vector2 direction1 = direction + new Vector2(0, 0.65f);
                    LoadBullet(direction1);
                }
            }
        }
        else
        {
            // posLook has z = -5. Converting to Vector2 drops z, so only x and y set the aim.
            direction = posLook - transform.position;
            LoadBullet(direction);
            if (numberArrow > 1)
            {
                Vector2 direction1 = direction + new Vector2(0, 0.3f);
                LoadBullet(direction1);
            }
            if (numberArrow > 2)
            {
                Vector2 direction1 = direction - new Vector2(0, 0.3f);
                LoadBullet(direction1);
            }
            if (numberArrow > 3)
            {
                Vector2 direction1 = direction - new Vector2(0, 0.65f);
                LoadBullet(direction1);
            }
            if (numberArrow > 4)
            {
                Vector2 direction1 = direction + new Vector2(0, 0.65f);
                LoadBullet(direction1);
            }
        }
    }
    void LoadBullet(Vector2 dir)
    {
        // Repel is rolled separately for each arrow.
        CheckRepelEnemy();
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        // Spawns slightly ahead of the crossbow, rotated to the direction. For example, dir (1,1)
        // gives 45°.
        GameObject bullet = Instantiate(bulletPrefab, transform.position + new Vector3(0.25f, 0.03f, 0), Quaternion.Euler(new Vector3(0, 0, angle)));
        bullet.GetComponent<tk2dSprite>().SetSprite(spriteArrow[numberArrow - 1]);
        bullet.GetComponent<BulletController>().damageBl = damageCrossbow;
        bullet.GetComponent<BulletController>().maxCritRate = critRate;
        bullet.GetComponent<BulletController>().isRepel = haveRepel;
        bullet.GetComponent<BulletController>().percentArp = armorPene;
        // Normalizing makes the force 800 whatever the length of dir.
        bullet.GetComponent<Rigidbody2D>().AddForce(dir.normalized * 800);
    }
    void CheckRepelEnemy()
    {
        haveRepel = false;
        // The percent chance is the castle repel plus a talent value. The talent level is used as
        // the index directly, unlike the totem lookups, which subtract 1.
        if (Random.Range(0, 100f) < (GameManager.RepelCastle + GameManager.InfoTalent[6][GameManager.levelTalent[6]]))
        {
            haveRepel = true;
        }
    }
    void LookAtPos(Vector3 posToLook)
    {
        // Aims 0.3 units to the right of the target and eases toward it at a rate of deltaTime ×
        // 10 per frame.
        var targetPos = (new Vector3(posToLook.x + 0.3f, posToLook.y, posToLook.z)) - transform.position;
        float angle = Mathf.Atan2(targetPos.y, targetPos.x) * Mathf.Rad2Deg;
        Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 10);
    }
    void LookAtPosNow(Vector3 posToLook)
    {
        var targetPos = (new Vector3(posToLook.x + 0.3f, posToLook.y, posToLook.z)) - transform.position;
        float angle = Mathf.Atan2(targetPos.y, targetPos.x) * Mathf.Rad2Deg;
        Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        // Snaps to the angle immediately, so touch aiming responds without lag.
        transform.rotation = rotation;
    }
}
