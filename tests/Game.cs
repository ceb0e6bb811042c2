/*
 * Drives the example program from tests. Start clears the engine, saved prefs, canned SDK replies
 * and the static fields the scripts keep between scenes, then starts the program. Run feeds it
 * typed commands. The remaining helpers look up shown objects, their texts and the cash, or
 * capture console output.
 */
using System;
using System.IO;
using com.obritra.sdk;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's game afresh with the given SDK replies ("code=reply").</summary>
static class Game
{
    public static void Start(params string[] replies)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        U3dPlugin.Replies.Clear();
        // A reply "57=1,0" maps key "57" to "1,0". Only the first '=' splits, so any later ones
        // stay in the reply.
        foreach (string reply in replies) U3dPlugin.Replies[reply.Split('=')[0]] = reply.Substring(reply.IndexOf('=') + 1);
        // These statics outlive scenes and tests, so each start puts them back to their initial
        // values.
        UnityCallSDK.enemiesnum = 0;
        UnityCallSDK.timer = 0;
        UnityCallSDK.starttimer = true;
        LoginPackage.setactive = true;
        MainMenuNew.isNextPressed = false;
        Program.Start();
    }

    /// <summary>Runs the commands as typed into the example.</summary>
    public static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    /// <summary>
    /// False for inactive objects and anything under them, since Find skips them.
    /// </summary>
    public static bool Shown(string path) { return GameObject.Find(path) != null; }
    public static Text Label(string path) { return GameObject.Find(path).GetComponent<Text>(); }
    public static string Text(string path) { return Label(path).text; }
    public static int Cash { get { return Prefs.Instance.CurrentCash; } }

    /// <summary>What the action wrote to the console.</summary>
    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        // finally restores the console even when the action throws.
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }
}
