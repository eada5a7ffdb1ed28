using UnityEngine;
using Spine;

/// <summary>
/// A bullet of a hero or of the crossbow. It flies by its Rigidbody2D and hits the first living
/// enemy that it meets. type 0 is plain; the item bullets: 1 lowers armor, 2 freezes, 3 sheep.
/// </summary>
public class BulletController : MonoBehaviour
{
    public int type;
    public int damageBl;
    public int dmgReduce;
    public float maxCritRate;
    public float percentArp;
    public bool isRepel;
    public bool isSock;
    public GameObject UIGamePlay;
    private bool isHit;

    void Update()
    {
        // Out of the field, it goes.
        Vector3 pos = transform.position;
        if (pos.x > 9f || pos.x < -9f || pos.y > 5f || pos.y < -5f)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        EnemyController enemy = other.gameObject.GetComponentInParent<EnemyController>();
        if (isHit || enemy == null || enemy.isDeath)
        {
            return;
        }
        isHit = true;
        enemy.get_hit(damageBl, Random.Range(0f, 100f) < maxCritRate, dmgReduce, percentArp);
        if (!enemy.isDeath)
        {
            if (isRepel)
            {
                enemy.Repel();
            }
            if (isSock)
            {
                enemy.Sock(1f);
            }
            if (type == 1)
            {
                enemy.armor = enemy.armor * 4 / 5;
            }
            else if (type == 2)
            {
                enemy.Sock(2f);
            }
            else if (type == 3 && enemy._parent == null)
            {
                // The sheep takes the enemy's place until the spell ends.
                UIGamePlay.GetComponent<UIGamePlayController>().InstanceSheep(enemy.gameObject, enemy._maxHP, enemy.curHpEnemy);
                GameManager.AllEnemy.Remove(enemy.gameObject);
                enemy.gameObject.SetActive(false);
            }
        }
        Destroy(gameObject);
    }
}
