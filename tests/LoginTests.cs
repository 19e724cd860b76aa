/*
 * Checks the login flow end to end on the example main menu scene. Each test may first seed the
 * data folder with the example returning player (Returning, with save-line edits). It then runs
 * Login to build the menu and advance frames, and asserts the statics that DatabaseManager,
 * GlobalVals, UnitManager, MastersManager and ms_BattleData hold afterwards. Restart between steps
 * empties the scene and resets the statics but keeps the same data folder, so a second Login reads
 * back what the first session wrote. The last test calls the small GlobalVals conversion and time
 * helpers directly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// All state checked here is static, so SceneTest resets it for each test, and the assembly runs
/// tests one at a time.
/// </summary>
public class LoginTests : SceneTest
{
    [Fact]
    public void FirstLoginOpensTheHeroChoiceAndChoosingAHeroOpensTheMainMenu()
    {
        // No Returning call leaves the data folder empty, so this is a first login: the hero
        // choice is shown and the main menu stays uninitialized until a hero is picked.
        Login();

        Assert.True(DatabaseManager.UserAuthenticated);
        Assert.False(menScript_mainMenu.initialized);
        Assert.True(ms_PageController.self.heroSelection.activeSelf);
        Assert.Equal("0|", ms_BattleData.Instance.chaptersUnlockedNetwork);

        // The onClick listeners run synchronously. Picking hero 3 must set the leader, fill the
        // first team slot with unit 3, open the menu and write the save file.
        scene.Get<UnityEngine.UI.Button>("Hero3").onClick.Invoke();

        Assert.Equal(3, DatabaseManager.ChosenLeader);
        Assert.Equal(3, UnitManager.units_Current[0].unitID);
        Assert.True(menScript_mainMenu.initialized);
        Assert.True(ms_PageController.self.HomeScreen_Main.activeSelf);
        Assert.True(new User().isSaveFileExists(DatabaseManager.m_saveFileName));
        // NextDiamondDateTime is parsed from its round-trip form. A value between -0.01 and 0
        // hours from now means it was stamped at most 36 seconds before this check, not set in the
        // future.
        Assert.InRange(HoursTo(Saved("NextDiamondDateTime")), -0.01, 0);
    }

    /// <summary>
    /// Flattens a unit into seven ints in a fixed order, so a team compares as one sequence; two
    /// owned units give 14 values.
    /// </summary>
    static int[] Stats(monsterUnit u) => new[] { u.inventoryID, u.unitID, u.Cost, u.atk_points, u.hit_points, u.Level, u.Experience };

    /// <summary>
    /// The state that every finished login must end in.
    /// </summary>
    static void MainMenuOpen()
    {
        Assert.True(menScript_mainMenu.initialized);
        Assert.True(ms_PageController.self.HomeScreen_Main.activeSelf);
        Assert.False(ms_PageController.self.heroSelection.activeSelf);
    }

    [Fact]
    public void NormalLoginRestoresTheReturningPlayer()
    {
        // Each edit replaces an existing line of the example save, since Returning needs the key
        // to be present. This pins capacity and inventory at the 20 and 60 expected below.
        Returning("UnitCapacity=20", "MaxInventorySize=60");
        // Runs 20 frames instead of the default 10 before the checks.
        Login(20);

        Assert.Equal(new[] { 2500, 12, 4, 340, 1, 20, 60 }, new[] { GlobalVals.CoinsFound, GlobalVals.Diamonds,
            GlobalVals.Level, GlobalVals.ExpEarned, GlobalVals.StaminaRefills, GlobalVals.UnitCapacity, UnitManager.MaxInventorySize });
        Assert.Equal(2, MastersManager.Instance.currentMaster.iD);
        Assert.Equal("master_menu3", MastersManager.Instance.currentMasterImageLogo.sprite.name);
        Assert.Equal(new[] { 0, 1, 2 }, MastersManager.SaveData_EarnedMasters);
        var b = ms_BattleData.Instance;
        Assert.Equal(new[] { "0|", "0-0|", "0-1|" }, new[] { b.chaptersUnlockedNetwork, b.missionsProgressCompletedNetwork, b.missionsProgressAvailableNetwork });
        // Two owned units: inventory IDs 31337 and 31338, unit IDs 1 and 4, each followed by cost,
        // attack, hit points, level and experience.
        Assert.Equal(new[] { 31337, 1, 3, 26, 120, 3, 45, 31338, 4, 4, 16, 130, 1, 0 }, UnitManager.unitData_OwnedUnits.SelectMany(Stats));
        // Five slots, where -1 is empty. Slot 2 must therefore be null, and slot 1 must be the
        // very same object as the owned unit.
        Assert.Equal(new[] { 31337, 31338, -1, -1, -1 }, UnitManager.SaveData_CurrentTeam);
        Assert.Same(UnitManager.unitData_OwnedUnits[1], UnitManager.units_Current[1]);
        Assert.Null(UnitManager.units_Current[2]);
        MainMenuOpen();
    }

    [Fact]
    public void AnEmptyOrMissingTeamResetsToFirstLoginValuesWithTheChosenHero()
    {
        // Runs twice, once with every slot -1 and once with the team line removed (a bare key
        // deletes it). Restart at the top of each pass clears the objects and statics of the
        // previous pass.
        foreach (string team in new[] { "SaveData_CurrentTeam=-1|-1|-1|-1|-1|", "SaveData_CurrentTeam" })
        {
            Restart();
            Returning(team);
            Login(20);

            // Both cases must wipe the saved coins to 0 and bring leader 1 back, although the
            // unedited example player logs in with 2500 coins.
            DatabaseManager.currentUser.GetProperty("Coins", out int coins);
            Assert.Equal(0, coins);
            Assert.Equal(0, GlobalVals.CoinsFound);
            Assert.Equal(1, DatabaseManager.ChosenLeader);
            Assert.Equal(1, UnitManager.units_Current[0].unitID);
            Assert.Equal(new[] { -1, -1, -1, -1 }, UnitManager.SaveData_CurrentTeam.Skip(1));
            Assert.Equal("", ms_BattleData.Instance.missionsProgressCompletedNetwork);
            MainMenuOpen();
        }
    }

    [Fact]
    public void UpdateUserProfileSavesWhatTheNextLoginReadsBack()
    {
        // Round trip: log in, change values in memory, save with UpdateUserProfile, then Restart
        // with the same data folder and log in again.
        Returning();
        Login(20);
        GlobalVals.CoinsFound = 900; GlobalVals.Diamonds = 30; GlobalVals.Level = 5; GlobalVals.ExpEarned = 400;
        GlobalVals.StaminaRefills = 2; GlobalVals.UnitCapacity = 20; UnitManager.MaxInventorySize = 60;
        MastersManager.SaveData_EarnedMasters.Add(4);
        // On reload, master 4 must show master_menu5, one past its index, just as master 2 shows
        // master_menu3.
        MastersManager.Instance.currentMaster = MastersManager.Instance.MastersDataBase[4];
        var u = UnitManager.unitData_OwnedUnits[0];
        u.Cost = 5; u.atk_points = 30; u.hit_points = 150; u.Level = 4; u.Experience = 10;
        DatabaseManager.self.UpdateUserProfile();

        // Restart drops every object and resets statics, so the values below can only come from
        // the save file.
        Restart();
        Login(20);

        Assert.Equal(new[] { 900, 30, 5, 400, 2, 20, 60 }, new[] { GlobalVals.CoinsFound, GlobalVals.Diamonds,
            GlobalVals.Level, GlobalVals.ExpEarned, GlobalVals.StaminaRefills, GlobalVals.UnitCapacity, UnitManager.MaxInventorySize });
        Assert.Equal(new[] { 0, 1, 2, 4 }, MastersManager.SaveData_EarnedMasters);
        Assert.Equal("master_menu5", MastersManager.Instance.currentMasterImageLogo.sprite.name);
        Assert.Equal(new[] { 31337, 1, 5, 30, 150, 4, 10 }, Stats(UnitManager.units_Current[0]));
        // The second unit was not edited and must keep its attack of 16.
        Assert.Equal(16, UnitManager.units_Current[1].atk_points);
        MainMenuOpen();
    }

    [Fact]
    public void MastersManagerLoadsSkillsAndMastersAndEarnsEachFreeMasterOnce()
    {
        // Master 1 is preset as earned. Afterwards the list must be [1, 0], so login appends
        // master 0 and does not add master 1 again.
        MastersManager.SaveData_EarnedMasters.Add(1);
        Login();

        var m = MastersManager.Instance;
        Assert.Equal(4, m.AllMasterSkills.Count);
        Assert.Equal(6, m.MastersDataBase.Count);
        // Six masters share four skills, so the fifth and sixth repeat the first two skill names.
        Assert.Equal(new[] { "Flame Aura", "Tide Shield", "Stone Skin", "Night Veil", "Flame Aura", "Tide Shield" },
            m.MastersDataBase.Select(x => x.MSkill.skill_name));
        Assert.Equal(new[] { "master_menu4", "master_game4" }, new[] { m.MastersDataBase[3].MenuIcon.name, m.MastersDataBase[3].GameIcon.name });
        Skill s = m.MastersDataBase[3].MSkill;
        Assert.Equal(new object[] { false, true, gemType.Darkness, "skill_night" },
            new object[] { s.LeaderSkill, s.TargetAllEnemies, s.TeamTypeAffected, s.skill_icon.name });
        Assert.True(m.MastersDataBase[0].MSkill.LeaderSkill);
        Assert.Equal(new[] { 1, 0 }, MastersManager.SaveData_EarnedMasters);
    }

    [Fact]
    public void NoLeaderFallsBackToMaster0AndAnUnfinishedTutorialRestartsTheCampaign()
    {
        // With no Leader line and the tutorial unfinished, login must pick master 0 and write
        // Leader=0 back, while coins stay at 2500.
        Returning("Leader");
        ConversationManager.TutorialCompleted = false;
        Login(20);

        Assert.Equal(0, MastersManager.Instance.currentMaster.iD);
        Assert.Equal("master_menu1", MastersManager.Instance.currentMasterImageLogo.sprite.name);
        DatabaseManager.currentUser.GetProperty("Leader", out string leader);
        Assert.Equal("0", leader);
        var b = ms_BattleData.Instance;
        // Progress drops to nothing completed with "0-0|" available, where the finished-tutorial
        // player keeps "0-1|".
        Assert.Equal(new[] { "0|", "", "0-0|" }, new[] { b.chaptersUnlockedNetwork, b.missionsProgressCompletedNetwork, b.missionsProgressAvailableNetwork });
        Assert.Equal(2500, GlobalVals.CoinsFound);
    }

    [Fact]
    public void GlobalValsHelpers()
    {
        // GetGMTInMS must land within one second of the current UTC Unix time in milliseconds.
        Assert.InRange(GlobalVals.GetGMTInMS() - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), -1000, 1000);
        Assert.Equal(DateTime.UnixEpoch.ToLocalTime(), GlobalVals.UnixTimeStampToDateTime(0));
        Assert.Equal(DateTimeKind.Local, GlobalVals.UnixTimeStampToDateTime(90).Kind);
        Assert.Equal(new[] { 3, -7 }, GlobalVals.stringArrToIntArr(new[] { "3", "-7" }));
        // Non-numeric input is not skipped; it throws FormatException.
        Assert.Throws<FormatException>(() => GlobalVals.stringArrToIntArr(new[] { "x" }));
        // Any nonzero value counts as true; 2 gives true.
        Assert.Equal(new[] { false, true, true }, new[] { 0, 1, 2 }.Select(GlobalVals.IntToBool));
        Assert.Equal(new[] { 1, 0 }, new[] { GlobalVals.BoolToInt(true), GlobalVals.BoolToInt(false) });
        Assert.Equal(new[] { 123, 0 }, new[] { GlobalVals.IntParseFast("123"), GlobalVals.IntParseFast("") });
        // Five calls must give at least two distinct IDs; full uniqueness is not checked.
        Assert.True(Enumerable.Range(0, 5).Select(i => GlobalVals.GetUniqueID()).Distinct().Count() > 1);
    }
}
