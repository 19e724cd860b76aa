/*
 * Keeps campaign progress on a singleton set in Awake, which must run before either static method
 * because both reach the fields through Instance. SetupFirstMissions replaces the mission list
 * with chapter 0 mission 0 and rebuilds the three save strings from that list. UpdateCampaign
 * instead copies those strings from the current user's saved properties and leaves the mission
 * list untouched.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Campaign progress. The three strings are what the save keeps: unlocked chapter ids "c|", and
/// completed and available missions as "c-m|".
/// </summary>
public class ms_BattleData : MonoBehaviour
{
	public static ms_BattleData Instance;
	public static battleData CurrentBattleData;

	public string chaptersUnlockedNetwork = string.Empty;
	public string missionsProgressCompletedNetwork = string.Empty;
	public string missionsProgressAvailableNetwork = string.Empty;

	public List<ChapterMission> campaign = new List<ChapterMission>();

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Starts the campaign over: chapter 0 unlocked with its mission 0 available.
	/// </summary>
	public static void SetupFirstMissions()
	{
		Instance.campaign = new List<ChapterMission>
		{
			new ChapterMission { chapterId = 0, missionId = 0, isAvailable = true }
		};

		List<int> chapters = new List<int>();
		string unlocked = string.Empty, completed = string.Empty, available = string.Empty;

		// With the single starting mission, the loop yields unlocked "0|", completed "" and
		// available "0-0|".
		foreach (ChapterMission mission in Instance.campaign)
		{
			// The chapters list stops a chapter id from being written twice when several missions
			// share it.
			if (!chapters.Contains(mission.chapterId))
			{
				chapters.Add(mission.chapterId);
				unlocked += mission.chapterId + "|";
			}

			string entry = mission.chapterId + "-" + mission.missionId + "|";
			if (mission.isComplete)
				completed += entry;
			if (mission.isAvailable)
				available += entry;
		}

		Instance.chaptersUnlockedNetwork = unlocked;
		Instance.missionsProgressCompletedNetwork = completed;
		Instance.missionsProgressAvailableNetwork = available;
	}

	public static void UpdateCampaign()
	{
		Instance.chaptersUnlockedNetwork = SavedText("chaptersUnlockedNetwork");
		Instance.missionsProgressCompletedNetwork = SavedText("missionsProgressCompletedNetwork");
		Instance.missionsProgressAvailableNetwork = SavedText("missionsProgressAvailableNetwork");
	}

	static string SavedText(string key)
	{
		string value;
		DatabaseManager.currentUser.GetProperty(key, out value);
		// If GetProperty leaves the value null, the field gets an empty string instead, so the
		// three strings stay non-null.
		return value ?? string.Empty;
	}
}
