/*
 * Parses each data table from a CSV text asset into a list of typed rows, then answers lookups by
 * level or wave. The first read of ds builds the single instance. Its field initializers then load
 * all ten tables in the order they are declared. Load matches header names to public fields by
 * reflection and converts each cell to its field's type.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's data tables, read once on first use from Resources/Data. Each table is CSV: a header
/// of field names, then one row per line.
/// </summary>
public class ReadDataController
{
    private static ReadDataController _ds;
    public static ReadDataController ds
    {
        get
        {
            if (_ds == null)
            {
                _ds = new ReadDataController();
            }
            return _ds;
        }
    }

    List<RewardData> rewards = Load<RewardData>("Reward");
    List<HeroBasics> heroBasics = Load<HeroBasics>("HeroBasics");
    List<SkillBasics> skillBasics = Load<SkillBasics>("SkillBasics");
    List<BuyHeroRank> heroRanks = Load<BuyHeroRank>("BuyHeroRank");
    List<EquipmentBase> equipments = Load<EquipmentBase>("EquipmentBase");
    List<TownGrade> townGrades = Load<TownGrade>("TownGrade");
    List<BuySkillRank> skillRanks = Load<BuySkillRank>("BuySkillRank");
    List<level1> waves = Load<level1>("Wave");
    List<level2> waves2 = Load<level2>("Wave2");
    List<level3> waves3 = Load<level3>("Wave3");

    /// <summary>
    /// Find returns the first row whose level matches, so a repeated level answers with its
    /// earliest line. With no match it returns the type's default.
    /// </summary>
    public RewardData GetRewardAtLevel(int level) { return rewards.Find(r => r.level == level); }
    public HeroBasics GetHeroBasicsAtLevel(int level) { return heroBasics.Find(r => r.level == level); }
    public SkillBasics GetSkillBasicAtLevel(int level) { return skillBasics.Find(r => r.level == level); }
    public BuyHeroRank GetHeroRankAtLevel(int level) { return heroRanks.Find(r => r.level == level); }
    public EquipmentBase GetEquipmentBaseAtLevel(int level) { return equipments.Find(r => r.level == level); }
    public TownGrade GetTownGradeAtLevel(int level) { return townGrades.Find(r => r.level == level); }
    public BuySkillRank GetSkillAtLevel(int level) { return skillRanks.Find(r => r.level == level); }
    // Waves keep their rows in spawn order: ascending time.
    public List<level1> GetWave(int wave) { return waves.FindAll(r => r.wave == wave); }
    /// <summary>
    /// Unfiltered: every caller gets the same list instance, so a change made through one is seen
    /// by all.
    /// </summary>
    public List<level2> GetWave2() { return waves2; }
    public List<level3> GetWave3(int wave) { return waves3.FindAll(r => r.wave == wave); }

    static List<T> Load<T>(string name) where T : new()
    {
        List<T> rows = new List<T>();
        // Trimming the whole text drops the file's final newline, so no empty row is parsed. The
        // per-line Trim below also strips the \r of CRLF line ends.
        string[] lines = Resources.Load<TextAsset>("Data/" + name).text.Trim().Split('\n');
        string[] head = lines[0].Trim().Split(',');
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].Trim().Split(',');
            T row = new T();
            for (int j = 0; j < head.Length; j++)
            {
                // GetField matches the header spelling exactly. A name with no public field gives
                // null, and SetValue then throws.
                FieldInfo f = typeof(T).GetField(head[j]);
                // The invariant culture reads "2.5" as 2.5 under any device locale. A row with
                // fewer cells than the header throws, and a cell cannot hold a comma, since Split
                // cuts at each one.
                f.SetValue(row, System.Convert.ChangeType(cells[j], f.FieldType, CultureInfo.InvariantCulture));
            }
            rows.Add(row);
        }
        return rows;
    }
}
