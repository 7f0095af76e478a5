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
        Forget(typeof(SingletonBase<PlayerData>));
        Forget(typeof(SingletonBase<PlatformSetting>));
        PayBuild.PayBuildPayManage.answerSuccessForTest = false;
        ConsoleHost.Setup();
        EngineHost.Errors.Clear();
        EngineHost.LoadScene(scene);
        EngineHost.Step();
    }

    /// <summary>
    /// Drops a plain singleton, so the next Instance is made anew.
    /// </summary>
    public static void Forget(Type singleton)
    {
        singleton.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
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

    public static PlayerData Save
    {
        get { return PlayerData.Instance; }
    }

    public static GameData Data
    {
        get { return GameData.Instance; }
    }

    public static GameObject Find(string path)
    {
        return EngineHost.Find(path).gameObject;
    }

    public static string Text(string path)
    {
        EasyFontTextMesh easy = Find(path).GetComponent<EasyFontTextMesh>();
        return easy != null ? easy.text : Find(path).GetComponent<tk2dTextMesh>().text;
    }

    /// <summary>
    /// A tap, as the host's click delivers it.
    /// </summary>
    public static void Click(string path, string handler)
    {
        Find(path).SendMessage(handler);
    }

    /// <summary>
    /// Leaves the first group on the road, as the player running past its collider does.
    /// </summary>
    public static void LeaveFirstGroup()
    {
        ConsoleHost.Touch(CreateItemGroupManage.Instance.itemGroupList[0].FindChild("LeaveItemGroupCollider"));
        EngineHost.Wait(0.5f);
    }

    /// <summary>
    /// The back key for one frame.
    /// </summary>
    public static void Key()
    {
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
    }
}
