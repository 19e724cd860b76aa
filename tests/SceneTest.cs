using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the game's statics as the program loaded them, a fresh data folder and no
/// objects; the scene is built as the example builds it.
/// </summary>
public abstract class SceneTest : IDisposable
{
    static readonly FieldInfo[] statics = typeof(GlobalVals).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsInitOnly && !f.IsLiteral && !f.FieldType.ContainsGenericParameters).ToArray();
    static readonly object[] initial = statics.Select(f => Copy(f.GetValue(null))).ToArray();

    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "scene-test-" + Guid.NewGuid());
    protected ExampleScene scene;

    protected SceneTest()
    {
        Restart();
    }

    /// <summary>As a program restart: no objects, the statics as loaded, the same data folder.</summary>
    protected void Restart()
    {
        Engine.Reset();
        for (int i = 0; i < statics.Length; i++)
            statics[i].SetValue(null, Copy(initial[i]));
        Application.persistentDataPath = dataPath;
        UnityEngine.Advertisements.Advertisement.ready = true;
        UnityEngine.Advertisements.Advertisement.result = UnityEngine.Advertisements.ShowResult.Finished;
        Heyzap.HZIncentivizedAd.outcome = "incentivized_result_complete";
        LocalNotification.pending.Clear();
    }

    /// <summary>
    /// Puts the example's returning player in the data folder; "key=value" replaces that key's
    /// first save line, a bare "key" removes it.
    /// </summary>
    protected void Returning(params string[] edits)
    {
        string from = AppContext.BaseDirectory + "../../../../example/returning-player/";
        Directory.CreateDirectory(dataPath);
        File.Copy(from + "PlayerPrefs.txt", Path.Combine(dataPath, "PlayerPrefs.txt"), true);
        var lines = File.ReadAllLines(from + "DATA_SAVE_.txt").ToList();
        foreach (string e in edits)
        {
            int i = lines.FindIndex(l => l.StartsWith(e.Split('=')[0] + "="));
            if (e.Contains('=')) lines[i] = e; else lines.RemoveAt(i);
        }
        File.WriteAllLines(Path.Combine(dataPath, "DATA_SAVE_.txt"), lines);
    }

    static object Copy(object value)
    {
        if (value is Array array) return array.Clone();
        if (value is IList list && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), list);
        return value;
    }

    /// <summary>Builds the main menu, activates it and runs frames until the login has finished.</summary>
    protected void Login(int frames = 10)
    {
        scene = ExampleScene.MainMenu();
        scene.root.SetActive(true);
        Frames(frames);
    }

    protected string Saved(string key) => File.ReadAllLines(Path.Combine(dataPath, DatabaseManager.m_saveFileName + ".txt"))
        .First(l => l.StartsWith(key + "=")).Substring(key.Length + 1);

    /// <summary>Hours from now to a time saved in the round-trip ("o") form, the date included.</summary>
    protected static double HoursTo(string o) => (DateTime.ParseExact(o, "o", null, System.Globalization.DateTimeStyles.RoundtripKind) - DateTime.Now).TotalHours;

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.RunFrame();
    }

    public void Dispose()
    {
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}
