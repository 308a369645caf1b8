using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game the way the host does: a fresh engine, the Resources root, a new persistentDataPath, first scene "App".
public static class GameStart
{
    public static readonly List<string> Log = new List<string>();

    static GameStart()
    {
        Engine.Log += line => Log.Add(line);
    }

    public static string NewEngine(string dataFolder = null)
    {
        Engine.Reset();
        Log.Clear();
        UnityEngine.Random.InitState(0);
        Engine.ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        dataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "wbw-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataFolder);
        Engine.PersistentDataPath = dataFolder;
        return dataFolder;
    }

    public static void App(string dataFolder = null, string resourcesRoot = null)
    {
        NewEngine(dataFolder);
        Engine.ResourcesRoot = resourcesRoot ?? Engine.ResourcesRoot;
        Engine.LoadFirstScene("App");
        Engine.RunFrame();
    }

    public static bool Shows(string text)
    {
        foreach (var shown in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
        {
            if (shown.gameObject.activeInHierarchy && shown.text != null && shown.text.Contains(text))
            {
                return true;
            }
        }
        return false;
    }
}
