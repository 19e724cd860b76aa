using UnityEngine;
using System.Collections.Generic;

using System;

/// <summary>
/// Static game-wide state plus small conversion helpers. Static fields keep their values across
/// scene loads for the whole session.
/// </summary>
public class GlobalVals : MonoBehaviour
{
    #region Values
    public static GameState currentGameState;                   //! Current game state
    public static inventoryMode current_inventoryMode;
    public static Enums.MissionType currentMissionType = Enums.MissionType.NONE;
    public static GameObject currentMenu;                       //! Current active menu
    public static Camera mainCamera;                            //! Main game camera

    public static AudioSource GAME_audio;                       //! Game audio source
    public static bool GAME_isPaused;                           //! Whether the game is paused

    // Counters
    public static int CoinsFound;                               //! Total coins found
    public static int ExpEarned;                                //! Total EXP earned
    public static int Diamonds;                                 //! Total diamonds owned
    public static int StaminaRefills;                           //! Total Stamina refills owned
    public static int Level;                                    //! Player's current level

    // Free Diamond
    public static bool FreeDiamondAvailable = false;            //! If free diamond is avaliable
    public static int FreeDiamondHourlyRate = 10800;            //! How often free diamond is re-available

    public static int teamActiveAttacks = 0;                    //! How many attacks the team has left

    // Values
    public static int Val_FusionCost = 1000;                    //! Cost for fusion
    public static int Val_EvolutionCost = 1000;                 //! Cost for evolution
    public static float MUSIC_volume = 1;                       //! Music volume

    // Check for matches
    public static bool board_CheckForPops = false;              //! Whether to check the board for possible pops

    // Current Mission
    public static int game_campaign_loop = 0;                   //! Campaign loop info
    public static int game_current_chapter = 0;                 //! Current chapter
    public static int game_current_mission = 0;                 //! Current mission

    /// <summary>
    /// Gets the gm ti ms.
    /// </summary>
    /// <returns>The gm ti ms.</returns>
    public static long GetGMTInMS()
    {
        // Milliseconds since the Unix epoch in UTC. The local time is converted back to UTC, so
        // the device time zone does not change the result.
        TimeSpan t = (DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc));
        return (long)t.TotalMilliseconds;
    }

    /// <summary>
    /// Unixes the time stamp to date time.
    /// </summary>
    /// <returns>The time stamp to date time.</returns>
    /// <param name="unixTimeStamp">Unix time stamp.</param>
    public static DateTime UnixTimeStampToDateTime(double unixTimeStamp)
    {
        // Unix timestamp is seconds past epoch
        DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        // The epoch has Unspecified kind, which ToLocalTime treats as UTC, so the returned time is
        // on the local clock.
        dtDateTime = dtDateTime.AddSeconds(unixTimeStamp).ToLocalTime();
        return dtDateTime;
    }

    /// <summary>
    /// Converts an array of strings into an array of integers
    /// </summary>
    /// <returns>The int array.</returns>
    /// <param name="str">An array of string.</param>
    public static int[] stringArrToIntArr(string[] str)
    {
        int[] intArr = new int[str.Length];
        for (int i = 0; i < intArr.Length; i++)
        {
            // Int32.Parse throws on a non-numeric or out-of-range entry. An empty array gives an
            // empty result.
            intArr[i] = System.Int32.Parse(str[i]);
        }
        return intArr;
    }

    /// <summary>
    /// Changes an integer into a boolean value
    /// </summary>
    /// <returns><c>true</c>, if value is 1, <c>false</c> otherwise.</returns>
    /// <param name="i">The value to convert.</param>
    public static bool IntToBool(int i)
    {
        // Any nonzero value counts as true, not only 1.
        if (i == 0)
            return false;

        return true;
    }
    /// <summary>
    /// Changes a boolean into its integer counterpart
    /// </summary>
    /// <returns>Returns 1 if the bool is true, if it's false it returns 0.</returns>
    /// <param name="b">The value to convert.</param>
    public static int BoolToInt(bool b)
    {
        if (b == true)
            return 1;

        return 0;
    }

    /// <summary>
    /// Parses a string of digits into an integer without validation
    /// </summary>
    /// <returns>The parsed value.</returns>
    /// <param name="value">The digits to parse.</param>
    public static int IntParseFast(string value)
    {
        int result = 0;
        for (int i = 0; i < value.Length; i++)
        {
            // Each character is taken as a digit, and characters other than digits are not
            // rejected. "123" builds 1, 12, 123. An empty string returns 0.
            result = 10 * result + (value[i] - '0');
        }
        return result;
    }

    public static List<Skill> AllSkills = new List<Skill>();

    #region Other
    /// <summary>
    /// The avatars of all the monsters in the game
    /// </summary>
    public static List<UnityEngine.Sprite> allUnits_avatars = new List<UnityEngine.Sprite>();


    /// <summary>
    /// The portraits of all the monsters in the game
    /// </summary>
    public static List<UnityEngine.Sprite> allUnits_portraits = new List<UnityEngine.Sprite>();


    public static int ConfirmationChoice = 0;

    /// <summary>
    /// Generates a UID based on to date time and device properties
    /// </summary>
    /// <returns>UID</returns>
    public static int GetUniqueID()
    {
        //generate UID consisting of current device values and a time value
        System.Random random = new System.Random();
        // This epoch is 08:00 UTC on 1 Jan 1970, so timestamp is eight hours of seconds less than
        // Unix time.
        System.DateTime epochStart = new System.DateTime(1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
        double timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;

        // The parts are added as ints, which wrap on overflow in C#'s default unchecked context.
        // Different inputs can sum to the same ID.
        int _uniqueID = Application.systemLanguage.GetHashCode() +
                   Application.platform.GetHashCode() +
                   System.Convert.ToInt32(timestamp) +
                   UnityEngine.Random.Range(0, 999999) +
                   random.Next(UnityEngine.Random.Range(0, 999));

        return _uniqueID;
    }


    public static string PlayerName = string.Empty; //!<  Player's name, set in player data manager

    public static int UnitCapacity = 15;            //!<  Number of units (monsters) there is room for in "deck". Expandable

    //! Usernames to be shown on fake hublist
    public static string[] FakeUsernames =
    {
        "Black Eye",
        "Razor",
        "the Muscle",
        "GreatVengeance",
        "Zedd",
        "Celestial",
        "ShiroiSenji",
        "Farday",
        "The_Joker",
        "Xburst",
        "SirDeeDs",
        "The6thMessenger",
        "Abomination666",
        "LurkKing",
        "CryptBandit",
        "AliceOfMurderland",
        "Avarize",
        "Lol_kin",
        "Giant_Dagger",
        "MagmaBlaze",
        "Forest_Beast",
        "DarkShade",
        "elvensword",
        "Vicki73",
        "Henry",
        "straja",
        "LightForce",
        "Diablo3"
    };

    #endregion

    #region IDs
    /// <summary>
    /// This is the index of the unit in the Team list. Purpose is to replace the unit with a fusion/evolved version he later happens to be.
    /// </summary>
    public static int unitID_toChange = -1;

    /// <summary>
    /// This is the index of the unit in the Monster database. Purpose is to get the target monster for fusion.
    /// </summary>
    public static int unitID_toFuse = -1;

    public static bool app_initialized = false;

    #endregion
    #endregion
}
