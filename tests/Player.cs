using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the example's host, as a player would.</summary>
static class Player
{
    /// <summary>A first launch on a new Android device, with the given saved ints.</summary>
    public static void FirstLaunch(params (string key, int value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        foreach ((string key, int value) in saved) PlayerPrefs.SetInt(key, value);
        Application.platform = RuntimePlatform.Android;
        UnityPurchasing.storeMetadata.Clear();
        Host.Launch();
    }

    /// <summary>Saved three-star results for levels first to last of a pack.</summary>
    public static (string, int)[] ThreeStars(int pack, int first, int last)
    {
        (string, int)[] saved = new (string, int)[last - first + 1];
        for (int level = first; level <= last; level++) saved[level - first] = ("pack" + pack + "_levelStars" + level, 3);
        return saved;
    }

    public static void Do(string command) { Assert.Null(Host.Run(command)); }

    public static void Tap(string name) { Do("tap " + name); }

    /// <summary>Opens the pack's submenu and taps the level.</summary>
    public static void PlayLevel(int pack, int level)
    {
        Tap("Pack" + pack);
        Tap("Level" + level);
    }

    /// <summary>What the missing shooting part does when a level ends: check, then FinishLevel.</summary>
    public static void EndLevel(int baskets, int balls, int score, int clean = 0, int lives = 3)
    {
        Do($"send LevelManager check {baskets} {baskets} {balls} {score} {clean} 0 False");
        Do($"send GameStateManager FinishLevel {score} 0 {lives}");
    }

    public static GameObject Find(string name) { return Engine.AllObjects().Find(go => go.name == name); }
    public static bool Shown(string name) { GameObject go = Find(name); return go != null && go.activeInHierarchy; }
    public static string Text(string name) { return Find(name).GetComponent<Text>().text; }
    public static int Shiny { get { return GameStateManager.instance.getShinyThingsCount(); } }

    /// <summary>What the game logs while the action runs.</summary>
    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { action(); } finally { Console.SetOut(console); }
        return log.ToString();
    }
}
