using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's battle scene with fresh player prefs and drives it with the example's commands.
/// </summary>
public static class Battle
{
    static readonly StringWriter log = new StringWriter();

    static Battle()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "td-tests-" + Environment.ProcessId));
        Console.SetOut(log);
    }

    /// <summary>Clears the prefs, lets setup write the saved state, builds the scene and runs the commands.</summary>
    public static void Start(string mission = "Mission1_1", Action setup = null, params string[] commands)
    {
        PlayerPrefs.DeleteAll();
        setup?.Invoke();
        Example.Build(mission);
        Run(commands);
    }

    /// <summary>Starts with the tutorial dialog switched off, so the battle runs without it.</summary>
    public static void Plain(string mission = "Mission1_1", Action setup = null, params string[] commands)
    {
        Start(mission, () => { BE.BESetting.ShowInstruction = 0; setup?.Invoke(); }, commands);
    }

    public static void Run(params string[] commands)
    {
        log.GetStringBuilder().Clear();
        foreach (var c in commands) Example.Run(c);
    }

    /// <summary>What the game printed since the last Run.</summary>
    public static string Log => log.ToString();

    public static GameObject Find(string path) => Example.Find(path);
    public static T Get<T>(string path) => Example.Find(path).GetComponent<T>();
    public static bool Shown(string path) => Example.Find(path).activeInHierarchy;
}
