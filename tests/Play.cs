using System;
using System.IO;
using TJSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through the start as a user would, and reads what a user would see. The engine's
/// state is static, so each test starts the game again, with preferences of its own.
/// </summary>
public static class Play
{
    private static StringWriter output;
    private static string prefsPath;

    public static string Today
    {
        get { return DateTime.Now.ToString("yyyy-MM-dd"); }
    }

    /// <summary>Starts the game on a new preferences file; prefs, if given, sets saved values first.</summary>
    public static void Start(Action prefs = null, bool adsOn = true, bool videoThere = true)
    {
        EngineHost.Reset();
        prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        PlayerPrefs.FilePath = prefsPath;
        prefs?.Invoke();
        PlayerPrefs.Save();
        SdkSettings.canShowAd = adsOn;
        SdkSettings.adAvailable = videoThere;
        UnityEngine.Random.source = new System.Random(1);
        output = new StringWriter();
        Console.SetOut(output);
        Host.Boot(prefsPath);
    }

    /// <summary>Quits and starts again on the same preferences.</summary>
    public static void Restart()
    {
        Host.Quit();
        Host.Boot(prefsPath);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    public static string Output
    {
        get { return output.ToString(); }
    }

    /// <summary>Output printed since the mark.</summary>
    public static string Since(int mark)
    {
        return Output.Substring(mark);
    }

    public static string Text(string path)
    {
        GameObject go = Host.Find(path);
        return go.GetComponent<Text>()?.text ?? go.GetComponent<InputField>().text;
    }

    public static bool Shown(string path)
    {
        GameObject go = Host.Find(path);
        return go != null && go.activeInHierarchy;
    }

    public static T Get<T>(string path)
    {
        return Host.Find(path).GetComponent<T>();
    }
}
