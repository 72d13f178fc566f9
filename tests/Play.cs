using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is static, like Unity, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches a scene as the example does, on a fresh install: Global's statics as at launch, no
/// saved progress, and the console captured. Tests then drive it with the example's commands.
/// </summary>
static class Play
{
    static readonly FieldInfo[] globals = typeof(GlobalConstant.Global).GetFields(BindingFlags.Public | BindingFlags.Static);
    static readonly object[] atLaunch = globals.Select(f => f.GetValue(null)).ToArray();
    static StringWriter console;

    public static string Log { get { return console.ToString(); } }

    public static void Start(string scene, int level = 1)
    {
        Engine.DataPath = Path.Combine(Path.GetTempPath(), "fire-brigade-tests");
        for (int i = 0; i < globals.Length; i++)
        {
            globals[i].SetValue(null, atLaunch[i]);
        }
        GlobalConstant.Global.currentLevel = level;
        if (Directory.Exists(Engine.DataPath))
        {
            Directory.Delete(Engine.DataPath, true);
        }
        Console.SetOut(console = new StringWriter());
        Scenes.Register();
        Engine.Start(scene);
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Commands.Run(command);
        }
    }

    public static T Get<T>(string name)
    {
        return Engine.Find(name).GetComponent<T>();
    }

    /// <summary>Each named object is active; one named with a leading ! is not.</summary>
    public static void Shown(string names)
    {
        foreach (string name in names.Split(' '))
        {
            Assert.True(Engine.Find(name.TrimStart('!')).activeSelf == !name.StartsWith("!"), name);
        }
    }

    public static int Count(string text)
    {
        return Log.Split(text).Length - 1;
    }
}
