/*
 * Keeps a single MastersManager and, in Start, builds the master skill list and the master
 * database from two CSV resources, then grants every free master. Free masters are those with a
 * coin price of zero and a diamond price of zero; their ids are added to the static
 * SaveData_EarnedMasters without duplicates. LoadingMastersComplete is raised last, so listeners
 * can rely on MastersDataBase and AllMasterSkills being filled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MastersManager : MonoBehaviour
{
    #region Singleton
    /// <summary>
    /// Masters Manager instance
    /// </summary>
    static MastersManager _instance;          //!< Singleton instance

    /// <summary>
    /// Gets the masters manager instance
    /// </summary>
    /// <value>The instance.</value>
    public static MastersManager Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    #region Events

    public static event System.Action LoadingMastersComplete;

    #endregion

    #region Properties

    public List<UnityEngine.Sprite> allSkills_sprites = new List<UnityEngine.Sprite>();
    public List<Skill> AllMasterSkills = new List<Skill>();
    public List<Master> MastersDataBase = new List<Master>();

    #endregion

    #region Runtime Data

    /// <summary>
    /// Static, so the earned ids outlive the manager object and are shared with any later instance.
    /// </summary>
    public static List<int> SaveData_EarnedMasters = new List<int>();

    public Master currentMaster = null;
    public UnityEngine.UI.Image currentMasterImageLogo;

    #endregion

    #region Native Methods
    /// <summary>
    /// Called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
        // if there is an instance and it's not this one then self destruct
        if (_instance != null)
        {
            // A second copy removes its own GameObject and leaves _instance pointing at the first.
            Destroy(gameObject);
        }
        else
        {
            // set the singleton instance
            _instance = this;
        }
    }


    // Use this for initialization
    void Start()
    {
        LoadSkills();
        InitMasters();

        foreach (Master item in GetFreeMasters())
        {
            // Contains stops an id from being added twice when the list already holds it from
            // earlier.
            if (!SaveData_EarnedMasters.Contains(item.iD))
                SaveData_EarnedMasters.Add(item.iD);
        }
        // invoke event
        if (LoadingMastersComplete != null)
            LoadingMastersComplete.Invoke();
    }
    #endregion

    #region Methods
    private void InitMasters()
    {
        // Replaces any earlier list, so repeated calls rebuild the database instead of appending
        // to it.
        MastersDataBase = new List<Master>();
        CSVMap csvMap = new CSVMap(typeof(CSVMaster));
        ArrayList list = csvMap.loadCsvFromFile("masters");
        // The last parsed row is dropped before mapping. A file that yields no rows would make the
        // index -1, and RemoveAt would throw.
        list.RemoveAt(list.Count - 1);
        foreach (CSVMaster csvMap_Master in list)
        {
            Master master = new Master(csvMap_Master.iD,
                csvMap_Master.menuIconName,
                csvMap_Master.gameIconName,
                csvMap_Master.name,
                csvMap_Master.sex,
                csvMap_Master.type,
                csvMap_Master.level,
                csvMap_Master.maxLevel,
                csvMap_Master.skill,
                csvMap_Master.priceCoins,
                csvMap_Master.priceDiamonds,
                csvMap_Master.atk_bonus,
                csvMap_Master.hit_bonus,
                false);

            MastersDataBase.Add(master);
        }
    }

    void LoadSkills()
    {
        CSVMap csvMap = new CSVMap(typeof(skillData));
        ArrayList list = csvMap.loadCsvFromFile("unit&masterSkills");
        list.RemoveAt(list.Count - 1);

        foreach (skillData line in list)
        {
            Skill skill = new Skill();
            skill.skillID = line.skillID;
            // Icons are loaded by name from Resources under FakemonSkills; a missing file leaves
            // skill_icon null.
            skill.skill_icon = Resources.Load<Sprite>("FakemonSkills/" + line.skill_icon);
            skill.skill_name = line.skill_name;
            skill.skill_description = line.skill_description;
            // Only the exact string "yes" sets the flag; any other text, including "Yes", gives
            // false.
            if (line.LeaderSkill == "yes") { skill.LeaderSkill = true; } else { skill.LeaderSkill = false; }
            // Enum.Parse throws on text that names no member of Race or gemType, which stops the
            // load.
            skill.TeamRaceAffected = (Race)System.Enum.Parse(typeof(Race), line.TeamRaceAffected);
            skill.TeamTypeAffected = (gemType)System.Enum.Parse(typeof(gemType), line.TeamTypeAffected);
            skill.EnemyTypeAffected = (gemType)System.Enum.Parse(typeof(gemType), line.EnemyTypeAffected);
            if (line.TargetAllEnemies == "yes") { skill.TargetAllEnemies = true; } else { skill.TargetAllEnemies = false; }
            skill.AttacksNumber = line.AttacksNumber;
            skill.Cooldown = line.Cooldown;
            skill.Team_BonusDamage = line.Team_BonusDamage;
            skill.Team_BonusHP = line.Team_BonusHP;
            skill.HealingPerTurn = line.HealingPerTurn;
            skill.DiamondsPerTurn = line.DiamondsPerTurn;

            // Unlike MastersDataBase, this list is appended to without being reset, so a second
            // LoadSkills call adds duplicates.
            AllMasterSkills.Add(skill);
        }

    }
    public List<Master> GetFreeMasters()
    {
        // Matches only masters that are free in both currencies; one with priceCoins 0 but
        // priceDiamonds 50 is excluded.
        return MastersDataBase.FindAll(master => master.priceCoins == 0 && master.priceDiamonds == 0);
    }

    #endregion
}
