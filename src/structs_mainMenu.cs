/*
 * Holds serializable data records for the main menu: one mission's progress flags and one battle
 * row loaded from the battle CSVs.
 */
using UnityEngine;

[System.Serializable()]
public class ChapterMission
{
    public int chapterId;
    public int missionId;
    public bool isComplete;
    public bool isAvailable;
}

[System.Serializable()]
public class battleData
{
    public string[] battleFormat;
    public string battleName;

    public int ChapterID;
    public string ChapterName;
    public string ChapterBackgroundUI;

    /// <summary>
    /// ConfirmStartMission parses the first two entries as gemType names and reads bossID and
    /// levelRange entries as integers.
    /// </summary>
    public string[] TypeStrongWeak;
    public int StaminaCost;

    public string Background;
    public string Bgm;
    public string bossBgm;
    public string[] bossID;
    public string[] levelRange;

    public int missionID;
    public string[] difficultyMultiplier;
}
