using System;
using System.Linq;
using UnityEngine;

// The engine's part: load the main-menu scene, run frames until the login has finished, then show
// what the player sees. An argument names the folder of the save and PlayerPrefs.
if (args.Length > 0)
    Application.persistentDataPath = System.IO.Path.GetFullPath(args[0]);
Console.WriteLine("Data folder: " + Application.persistentDataPath);

ExampleScene scene = ExampleScene.MainMenu();
scene.root.SetActive(true);

GameObject heroSelection = ms_PageController.self.heroSelection;
for (int frame = 0; frame < 100 && !menScript_mainMenu.initialized && !heroSelection.activeSelf; frame++)
    Engine.RunFrame();

if (heroSelection.activeSelf)
    Console.WriteLine("First login: no hero chosen yet, the title flow is open (hero selection).");
else
    Console.WriteLine("Returning player: hero " + DatabaseManager.ChosenLeader + " chosen, the main menu is open.");
Console.WriteLine("Coins: " + GlobalVals.CoinsFound + ", diamonds: " + GlobalVals.Diamonds + ", level: " + GlobalVals.Level);
Console.WriteLine("Leader master: " + MastersManager.Instance.currentMaster.name + " (id " + MastersManager.Instance.currentMaster.iD + ")");
Console.WriteLine("Earned masters: " + string.Join(", ", MastersManager.SaveData_EarnedMasters));
Console.WriteLine("Team: " + string.Join(", ", UnitManager.units_Current.Where(u => u != null).Select(u => u.Name)));
Console.WriteLine("Open: " + string.Join(", ", new[] { "LoadScreen", "HeroSelection", "HomeScreen", "ChapterSelect", "TopBar", "BottomBar", "Conversation" }
    .Where(name => scene.Find(name).activeInHierarchy)));
