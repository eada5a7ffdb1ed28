/*
 * Loads one wave table when the scene starts, choosing it by the current stage and the dragon
 * flag, then plays it back as timed spawns once StartSpawnEnemy is called. Each row's time is an
 * offset from the start of playback, so the coroutine waits only the gap since the previous row.
 * It maps the row's actortype to a numbered prefab under Resources/Enemy and places the enemy on a
 * lane. Every spawned enemy's EnemyKilled event feeds OnDeath, which counts deaths against the
 * wave size captured at Start and reports the win once. A counter of enemies still to spawn is
 * shown on a text mesh and drops by one with each spawn.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpawnEnemyController : MonoBehaviour
{
    private int crrStage;
    /// <summary>
    /// Only one of the three lists gets filled, chosen by the same stage/dragon test that
    /// StartSpawnEnemy and InstanceChild repeat; the other two stay empty.
    /// </summary>
    List<level1> DataInstance = new List<level1> ();
    List<level2> DataInstance2 = new List<level2> ();
    List<level3> DataInstance3 = new List<level3> ();
    /// <summary>
    /// Counts every death reported through OnDeath, including sheep registered by ShowSheep.
    /// </summary>
    private int countDie;
    /// <summary>
    /// Latch so that WinStage is called at most once.
    /// </summary>
    private bool checkWin;

    /// <summary>
    /// Enemies still to spawn; it starts at the wave size, InstanceChild lowers it by one per
    /// spawn, and it drives the on-screen counter.
    /// </summary>
    private int sumEnemyInstance;
    /// <summary>
    /// Wave size fixed at Start; OnDeath compares the death count against it.
    /// </summary>
    private int sumStage;
    public UIGamePlayController _UIGamePlay;

    public tk2dTextMesh textMeshInstance;

    private void Start()
    {
        // Below stage 120 the table is wave stage+1, or GetWave3(2) in dragon mode; from stage 120
        // up it is GetWave2 with no argument.
        crrStage = GameManager.stage;
        if (crrStage < 120)
        {
            if (!GameManager.isDragon)
            {
                DataInstance = ReadDataController.ds.GetWave((crrStage + 1)).ToList();
                sumEnemyInstance = DataInstance.Count;
            }
            else
            {
                DataInstance3 = ReadDataController.ds.GetWave3(2).ToList();
                sumEnemyInstance = DataInstance3.Count;
            }

        }
        else
        {
            DataInstance2 = ReadDataController.ds.GetWave2().ToList();
            sumEnemyInstance = DataInstance2.Count;
        }

        // Copied before any spawn, so sumStage keeps the full count while sumEnemyInstance counts
        // down.
        sumStage = sumEnemyInstance;
        SetTextInstance();
    }

    /// <summary>
    /// Must run after Start, because the coroutine walks the list Start filled; it picks that
    /// coroutine with the same branch Start used.
    /// </summary>
    public void StartSpawnEnemy()
    {
        if (crrStage < 120)
        {
            if (!GameManager.isDragon)
            {
                StartCoroutine(SpawnEnemy());
            }
            else
            {
                StartCoroutine(SpawnEnemy3());
            }
        }
        else
    {
            StartCoroutine(SpawnEnemy2());
        }
    }

    /// <summary>
    /// Commit pushes the new text into the tk2d mesh; without it the counter would not update on
    /// screen.
    /// </summary>
    void SetTextInstance()
    {
        textMeshInstance.text = sumEnemyInstance.ToString();
        textMeshInstance.Commit();
    }

    // SPAWN
    IEnumerator SpawnEnemy()
    {
        // Row times add up from the start of playback: rows at 2, 2 and 5 give waits of 2, 0 and 3
        // seconds.
        int previousTime = 0;
        for (int i = 0; i < DataInstance.Count; i++)
        {
            yield return new WaitForSeconds((DataInstance[i].time - previousTime));
            previousTime = DataInstance[i].time;
            // The row index is passed through so InstanceChild can hand this same row's full data
            // to the new enemy.
            InstanceEnemy(DataInstance[i].actortype, DataInstance[i].line, i);
        }
    }

    /// <summary>
    /// Same playback as SpawnEnemy, over the table read for stage 120 and above.
    /// </summary>
    IEnumerator SpawnEnemy2()
    {
        int previousTime = 0;
        for (int i = 0; i < DataInstance2.Count; i++)
        {
            yield return new WaitForSeconds((DataInstance2[i].time - previousTime));
            previousTime = DataInstance2[i].time;
            InstanceEnemy(DataInstance2[i].actortype, DataInstance2[i].line, i);
        }
    }

    /// <summary>
    /// Same playback as SpawnEnemy, over the dragon-mode table.
    /// </summary>
    IEnumerator SpawnEnemy3()
    {
        int previousTime = 0;
        for (int i = 0; i < DataInstance3.Count; i++)
        {
            yield return new WaitForSeconds((DataInstance3[i].time - previousTime));
            previousTime = DataInstance3[i].time;
            InstanceEnemy(DataInstance3[i].actortype, DataInstance3[i].line, i);
        }
    }

    //Instance Monster
    void InstanceEnemy(string nameEnemy, int line, int id)
    {
        // Each name family maps to one prefab index, for example "jumobing3" to 11. Indices 0–23
        // and 25–28 are matched by name, and any name not listed here falls through to prefab 24.
        if (nameEnemy == "gebulinzhan1" || nameEnemy == "gebulinzhan2")
        {
            InstanceChild(0, line, id);
        }
        else if (nameEnemy == "gebulinwu1" || nameEnemy == "gebulinwu2")
        {
            InstanceChild(1, line, id);
        }
        else if (nameEnemy == "gebulinzhan3" || nameEnemy == "gebulinzhan4")
        {
            InstanceChild(2, line, id);
        }
        else if (nameEnemy == "gebulinwu3" || nameEnemy == "gebulinwu4")
        {
            InstanceChild(3, line, id);
        }
        else if (nameEnemy == "shourenzhan1" || nameEnemy == "shourenzhan2")
        {
            InstanceChild(4, line, id);
        }
        else if (nameEnemy == "shourenzhan3" || nameEnemy == "shourenzhan4")
        {
            InstanceChild(5, line, id);
        }
        else if (nameEnemy == "shourenfu1" || nameEnemy == "shourenfu2")
        {
            InstanceChild(6, line, id);
        }
        else if (nameEnemy == "shourenkuang1" || nameEnemy == "shourenkuang2" || nameEnemy == "shourenkuang3" || nameEnemy == "shourenkuang4")
        {
            InstanceChild(7, line, id);
        }
        else if (nameEnemy == "shourenwu1" || nameEnemy == "shourenwu2" || nameEnemy == "shourenwu3" || nameEnemy == "shourenwu4")
        {
            InstanceChild(8, line, id);
        }
        else if (nameEnemy == "jumosen1" || nameEnemy == "jumosen2")
        {
            InstanceChild(9, line, id);
        }
        else if (nameEnemy == "jumobing1" || nameEnemy == "jumobing2")
        {
            InstanceChild(10, line, id);
        }
        else if (nameEnemy == "jumobing3" || nameEnemy == "jumobing4")
        {
            InstanceChild(11, line, id);
        }
        else if (nameEnemy == "jumosen3" || nameEnemy == "jumosen4")
        {
            InstanceChild(12, line, id);
        }
        else if (nameEnemy == "jumofu1" || nameEnemy == "jumofu2" || nameEnemy == "jumofu3" || nameEnemy == "jumofu4")
        {
            InstanceChild(13, line, id);
        }
        else if (nameEnemy == "jumohei1" || nameEnemy == "jumohei2")
        {
            InstanceChild(14, line, id);
        }
        else if (nameEnemy == "jumohei3" || nameEnemy == "jumohei4")
        {
            InstanceChild(15, line, id);
        }
        else if (nameEnemy == "tongku1" || nameEnemy == "tongku2" || nameEnemy == "tongku3" || nameEnemy == "tongku4")
        {
            InstanceChild(16, line, id);
        }
        else if (nameEnemy == "chongzi1" || nameEnemy == "chongzi2" || nameEnemy == "chongzi3" || nameEnemy == "chongzi4")
        {
            InstanceChild(17, line, id);
        }
        else if (nameEnemy == "xiezi1" || nameEnemy == "xiezi2" || nameEnemy == "xiezi3" || nameEnemy == "xiezi4")
        {
            InstanceChild(18, line, id);
        }
        else if (nameEnemy == "nvwwu1" || nameEnemy == "nvwwu2" || nameEnemy == "nvwwu3" || nameEnemy == "nvwwu4")
        {
            InstanceChild(19, line, id);
        }
        else if (nameEnemy == "shanding1" || nameEnemy == "shanding2" || nameEnemy == "shanding3" || nameEnemy == "shanding4")
        {
            InstanceChild(20, line, id);
        }
        else if (nameEnemy == "jiaoying1" || nameEnemy == "jiaoying2" || nameEnemy == "jiaoying3" || nameEnemy == "jiaoying4")
        {
            InstanceChild(21, line, id);
        }
        else if (nameEnemy == "jinglingnv1" || nameEnemy == "jinglingnv2" || nameEnemy == "jinglingnv3" || nameEnemy == "jinglingnv4")
        {
            InstanceChild(22, line, id);
        }
        else if (nameEnemy == "jinglingnan1" || nameEnemy == "jinglingnan2" || nameEnemy == "jinglingnan3" || nameEnemy == "jinglingnan4")
        {
            InstanceChild(23, line, id);
        }
        else if (nameEnemy == "gebulinboom1")
        {
            InstanceChild(25, line, id);
        }
        else if (nameEnemy == "gebulinboom2")
        {
            InstanceChild(26, line, id);
        }
        else if (nameEnemy == "lvlong")
        {
            InstanceChild(27, line, id);
        }
        else if (nameEnemy == "huanglong")
        {
            InstanceChild(28, line, id);
        }
        else
        {
            InstanceChild(24, line, id);
        }
    }

    /// <summary>
    /// Loads prefab "Enemy/&lt;_type&gt;" at x 7, with y rising 0.3 per lane from -1.8, so lane 2
    /// gives y -1.2. It then gives the enemy the row at _id from whichever list is being played,
    /// registers it globally and lowers the counter.
    /// </summary>
    void InstanceChild(int _type, int _line, int _id)
    {
        GameObject enemi = Instantiate(Resources.Load("Enemy/" + _type), new Vector3(7, -1.8f + (_line * 0.3f), 0.0f), Quaternion.identity) as GameObject;
        // Subscribing here is what lets OnDeath count this enemy toward the win.
        enemi.gameObject.GetComponent<Spine.EnemyController>().EnemyKilled += OnDeath;
        if (crrStage < 120)
        {
            if (!GameManager.isDragon)
            {
                enemi.gameObject.GetComponent<Spine.EnemyController>().SetDataEnemy(DataInstance[_id]);
            }
            else
            {
                enemi.gameObject.GetComponent<Spine.EnemyController>().SetDataEnemy3(DataInstance3[_id]);
            }
        }
        else
        {
            enemi.gameObject.GetComponent<Spine.EnemyController>().SetDataEnemy2(DataInstance2[_id]);
        }

        // Added to the shared GameManager.AllEnemy list.
        GameManager.AllEnemy.Add(enemi);
        sumEnemyInstance -= 1;
        SetTextInstance();
    }

    /// <summary>
    /// The win fires only when deaths equal sumStage exactly, and the latch stops repeats.
    /// progressMission[2] still goes up on every death, including deaths after the win.
    /// </summary>
    public void OnDeath(object sender, System.EventArgs e)
    {
        countDie += 1;
        if (!checkWin && countDie == sumStage)
        {
            checkWin = true;
            _UIGamePlay.WinStage();
        }
        GameManager.progressMission[2]+=1;
    }

    /// <summary>
    /// Spawns a sheep at the given enemy's position and gives it that enemy as _parent along with
    /// the passed max and current HP, then redraws its HP bar. Its death also goes through OnDeath,
    /// but it does not change sumEnemyInstance or the on-screen counter.
    /// </summary>
    public void ShowSheep(GameObject enemy, float _maxHP, float curHpEnemy)
    {
        GameObject sheep = Instantiate(Resources.Load("Enemy/sheep"), enemy.transform.position, Quaternion.identity) as GameObject;
        sheep.GetComponent<Spine.EnemyController>()._parent = enemy;
        sheep.GetComponent<Spine.EnemyController>()._maxHP = _maxHP;
        sheep.GetComponent<Spine.EnemyController>().curHpEnemy = curHpEnemy;
        sheep.GetComponent<Spine.EnemyController>().SetClipHP();
        sheep.gameObject.GetComponent<Spine.EnemyController>().EnemyKilled += OnDeath;
        GameManager.AllEnemy.Add(sheep);
    }

}
