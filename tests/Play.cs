using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the console host in this process: each start gets a HOME of its own (fresh preferences) and a language.
/// </summary>
static class Play
{
    private static StringWriter Out = new StringWriter();
    public static string Home;

    public static void Start(string sScene = "01.Intro", string sCulture = "en-US", string sHome = null)
    {
        Home = sHome ?? Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("HOME", Home);
        CultureInfo.CurrentUICulture = new CultureInfo(sCulture);
        Out = new StringWriter();
        Console.SetOut(Out);
        Program.Start(sScene);
    }

    /// <summary>From the intro to the game scene, with the first game's tutorial closed.</summary>
    public static void Game(string sCulture = "en-US", string sHome = null)
    {
        Start("01.Intro", sCulture, sHome);
        Do("click Start", "click Play");
        if (GameObject.Find("TutorialWindow") != null) Do("click TutorialClose");
        Text();
    }

    /// <summary>Runs the commands and returns what the program printed since the last call.</summary>
    public static string Do(params string[] commands)
    {
        foreach (string s in commands) Program.Execute(s);
        return Text();
    }

    public static string Text()
    {
        string s = Out.ToString();
        Out.GetStringBuilder().Clear();
        return s;
    }

    public static GameObject Find(string sName) => GameObject.Find(sName);
    public static T Get<T>(string sName) => GameObject.Find(sName).GetComponent<T>();
    public static string Sprite(string sName) => Get<Image>(sName).sprite.name;
    public static string Info => Get<Text>("InfoText").text;
}
