using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test helpers: a fresh save and scene built the way the host builds it, and a capture of what
/// the scripts print.
/// </summary>
public static class Run
{
    /// <summary>
    /// Forgets the save and the plain singletons, then opens the scene as the host does.
    /// </summary>
    public static void Open(string scene, params string[] prefs)
    {
        PlayerPrefs.FilePath = null;
        PlayerPrefs.Reload();
        for (int i = 0; i < prefs.Length; i += 2)
        {
            PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
        }
        foreach (Type t in new[] { typeof(SingletonBase<PlayerData>), typeof(SingletonBase<PlatformSetting>) })
        {
            t.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }
        PayBuild.PayBuildPayManage.answerSuccessForTest = false;
        ConsoleHost.Setup();
        EngineHost.Errors.Clear();
        EngineHost.LoadScene(scene);
        EngineHost.Step();
    }

    /// <summary>
    /// Runs the action and returns what it printed.
    /// </summary>
    public static string Printed(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return writer.ToString();
    }

    public static void NoErrors()
    {
        Assert.Empty(EngineHost.Errors);
    }
}
