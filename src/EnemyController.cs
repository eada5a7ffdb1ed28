/*
 * Runs one enemy in battle. SetDataEnemy loads its stats, and Update walks it left until x = -2,
 * then hits the castle that Start fetched from the UIGamePlay object. get_hit takes damage until
 * Death drops rewards and removes the enemy. Sock, Slow and Repel change its timers or position. A
 * sheep copy has _parent set to the enemy it stands in for and never moves. After five seconds
 * BackParent hands its HP back to that enemy; if it is killed first, Death pays that enemy's gold
 * and mp and destroys it. Gone removes enemies from GameManager.AllEnemy.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

namespace Spine
{
    /// <summary>
    /// One enemy: walks left along its lane, stops at the castle and hits it every attackspeed
    /// seconds. A sheep (_parent set) stands still in its enemy's place until the spell ends.
    /// </summary>
    public class EnemyController : MonoBehaviour
    {
        /// <summary>
        /// Raised from Death with empty args, before the die animation starts.
        /// </summary>
        public event System.EventHandler EnemyKilled;
        public SkeletonAnimation skeleton;
        public tk2dClippedSprite clipHP;
        public GameObject textDamage, coinDrop, diamondDrop, mpDrop, itemDrop, soulDrop;
        /// <summary>
        /// Non-null only on a sheep; while it is set, Update returns at once, so the sheep neither
        /// walks nor attacks.
        /// </summary>
        public GameObject _parent;
        public bool isDeath;
        public float _maxHP;
        public float curHpEnemy;
        public int armor;
        private int attack, gold, mp;
        /// <summary>
        /// timeSock and timeSlow count down in seconds. slow divides the frame time while timeSlow
        /// is above 0.
        /// </summary>
        private float speed, attackspeed, current_time, timeSock, timeSlow, slow;
        private CastleController castle;

        public void SetDataEnemy(level1 data)
        {
            _maxHP = curHpEnemy = data.maxhp;
            attack = data.attack;
            armor = data.armor;
            speed = data.speed;
            attackspeed = data.attackspeed;
            gold = data.gold;
            mp = data.mp;
            SetClipHP();
        }
        /// <summary>
        /// level2 and level3 data are passed on as level1, so all three go through the same fields
        /// and HP setup.
        /// </summary>
        public void SetDataEnemy2(level2 data) { SetDataEnemy(data); }
        public void SetDataEnemy3(level3 data) { SetDataEnemy(data); }

        void Start()
        {
            // Needs an object tagged UIGamePlay with a UIGamePlayController in the scene when the
            // enemy starts.
            castle = GameObject.FindGameObjectWithTag("UIGamePlay").GetComponent<UIGamePlayController>().castle;
            if (_parent != null)
            {
                Invoke("BackParent", 5f);
            }
        }

        void Update()
        {
            if (isDeath || _parent != null)
            {
                return;
            }
            // While the game is stopped, the stun timer is frozen, so a pause never shortens a
            // stun; in both cases the enemy idles.
            if (GameManager.isStop || timeSock > 0)
            {
                if (!GameManager.isStop)
                {
                    timeSock -= Time.deltaTime;
                }
                SetAnim("idle", true);
                return;
            }
            timeSlow -= Time.deltaTime;
            // Example: Slow(3, 2) with 0.02 s frames gives dt = 0.01, so for three seconds the
            // enemy walks half as far and its attack timer fills half as fast.
            float dt = timeSlow > 0 ? Time.deltaTime / slow : Time.deltaTime;
            // The enemies stop at x = -2, in front of the castle.
            if (transform.position.x > -2f)
            {
                transform.position += new Vector3(-speed * dt, 0, 0);
                SetAnim("walk", true);
            }
            else
            {
                // The timer goes back to 0 after each hit, so with attackspeed 1.5 the castle
                // takes attack every 1.5 seconds, or longer while slowed.
                current_time += dt;
                if (current_time >= attackspeed)
                {
                    current_time = 0;
                    skeleton.state.SetAnimation(0, "attack", false);
                    castle.get_hit(attack);
                }
            }
        }

        void SetAnim(string name, bool loop)
        {
            // Setting the animation only when it changes keeps a looping walk or idle from
            // restarting every frame.
            if (skeleton.AnimationName != name)
            {
                skeleton.state.SetAnimation(0, name, loop);
            }
        }

        /// <summary>
        /// A crit doubles the damage; the armor, less dmgReduce (not below 0), stops its part left
        /// after armorPene percent. At least 1 gets through.
        /// </summary>
        public void get_hit(int damage, bool isCrit, int dmgReduce, float armorPene)
        {
            if (isDeath)
            {
                return;
            }
            float def = armor - dmgReduce;
            if (def < 0)
            {
                def = 0;
            }
            // Example: damage 100 with a crit gives 200. Armor 30 less dmgReduce 10 leaves 20, and
            // armorPene 25 lets 20 * 75 / 100 = 15 of that stop damage, so 185 gets through.
            // Damage 10 against armor 50 with no pene gives -40, which is raised to 1. The int
            // cast truncates the float result.
            int dmg = (int)((isCrit ? damage * 2 : damage) - def * (100 - armorPene) / 100);
            if (dmg < 1)
            {
                dmg = 1;
            }
            curHpEnemy -= dmg;
            GameObject text = Instantiate(textDamage, transform.position + new Vector3(0, 1f, -1f), Quaternion.identity);
            text.GetComponent<TextMeshController>().numberTextMesh = dmg;
            text.GetComponent<TextMeshController>().isCrit = isCrit;
            SetClipHP();
            if (curHpEnemy <= 0)
            {
                Death();
            }
        }

        public void SetClipHP()
        {
            // The rect starts at -1 + HP fraction, so its width-1 span covers 0 to that fraction.
            // Full HP gives 0 to 1, half HP -0.5 to 0.5, zero HP -1 to 0.
            clipHP.ClipRect = new Rect(-1f + curHpEnemy / _maxHP, 0, 1, 1);
        }

        public void Sock(float time)
        {
            timeSock = time;
        }

        // Moves and hits rate times slower for time seconds.
        public void Slow(float time, int rate)
        {
            timeSlow = time;
            slow = rate;
        }

        public void Repel()
        {
            // Pushes the enemy 0.5 units toward higher x, back away from the castle it walks
            // toward.
            transform.position += new Vector3(0.5f, 0, 0);
        }

        void Death()
        {
            isDeath = true;
            // A sheep drops what its enemy carried, and its enemy goes with it.
            EnemyController owner = _parent != null ? _parent.GetComponent<EnemyController>() : this;
            Drop(coinDrop).GetComponent<AllDropController>().number = owner.gold;
            Drop(mpDrop).GetComponent<AllDropController>().number = owner.mp;
            // Int Random.Range excludes its top, so the roll is 0 to 99 and a diamond drops 10% of
            // the time. The second roll gives an item of type 2 or 3 for r below 2, and a soul for
            // r of 2 or 3.
            if (Random.Range(0, 100) < 10)
            {
                Drop(diamondDrop).GetComponent<AllDropController>().number = 1;
            }
            int r = Random.Range(0, 100);
            if (r < 2)
            {
                ShowDrop(itemDrop).GetComponent<ItemDrop>().type = Random.Range(2, 4);
            }
            else if (r < 4)
            {
                ShowDrop(soulDrop);
            }
            if (_parent != null)
            {
                Destroy(_parent);
            }
            if (EnemyKilled != null)
            {
                EnemyKilled(this, System.EventArgs.Empty);
            }
            skeleton.state.SetAnimation(0, "die", false);
            // The body stays one second for the die animation before Gone removes it from AllEnemy
            // and destroys it.
            Invoke("Gone", 1f);
        }

        GameObject Drop(GameObject prefab)
        {
            return Instantiate(prefab, transform.position + new Vector3(Random.Range(-0.3f, 0.3f), 0.3f, -1f), Quaternion.identity);
        }

        // An item or a soul rises for a second over the body, then goes.
        GameObject ShowDrop(GameObject prefab)
        {
            GameObject drop = Drop(prefab);
            drop.transform.DOMoveY(drop.transform.position.y + 1f, 1f).OnComplete(() => Destroy(drop));
            return drop;
        }

        void Gone()
        {
            GameManager.AllEnemy.Remove(gameObject);
            Destroy(gameObject);
        }

        // The spell ends: the enemy comes back where the sheep stands, with the sheep's HP.
        void BackParent()
        {
            if (isDeath)
            {
                return;
            }
            // The enemy takes the sheep's current HP and position, is activated, and rejoins
            // AllEnemy. Then Gone removes and destroys the sheep.
            EnemyController parent = _parent.GetComponent<EnemyController>();
            parent.curHpEnemy = curHpEnemy;
            parent.SetClipHP();
            _parent.transform.position = transform.position;
            _parent.SetActive(true);
            GameManager.AllEnemy.Add(_parent);
            Gone();
        }
    }
}
