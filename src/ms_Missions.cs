using UnityEngine;
using System.Collections;

/// <summary>
/// Fills the mission labels of the current chapter, so labels needs one entry per mission of the
/// chapter. Mission numbers are row indexes in the whole table, as ConfirmStartMission reads them.
/// </summary>
public class ms_Missions : MonoBehaviour
{
    public static int CurrentChapter, CurrentMission;

    public int phase;
    public Enums.MissionType missionType = Enums.MissionType.MAIN;
    public MissionInfoLabel[] labels;

    public void init(int phase)
    {
        this.phase = phase;
        GlobalVals.currentMissionType = missionType;

        string table = missionType == Enums.MissionType.SIDE ? "battleFormat_SideMissions" : "battleFormat_MainMissions";
        if (!ConversationManager.TutorialCompleted)
            table = "TutorialFormat_Missions";

        CSVMap map = new CSVMap(typeof(battleData));
        ArrayList battles = map.loadCsvFromFile(table);
        battles.RemoveAt(battles.Count - 1);

        int used = 0;
        for (int i = 0; i < battles.Count; i++)
        {
            battleData row = (battleData)battles[i];
            if (row.ChapterID != GlobalVals.game_current_chapter)
                continue;

            MissionInfoLabel label = labels[used++];
            label.gameObject.SetActive(true);
            label.Init(row, this, new ms_MissionButton { chapter = row.ChapterID, mission = i, battleData = row });
        }

        for (; used < labels.Length; used++)
            labels[used].gameObject.SetActive(false);
    }

    public void ProcessButton(ms_MissionButton btn)
    {
        CurrentChapter = btn.chapter;
        CurrentMission = btn.mission;
        menScript_mainMenu.self.SetMission(btn.mission, btn.battleData);
    }
}
