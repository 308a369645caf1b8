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
        // The static constructor subscribes once for the whole test run. Each new engine only
        // clears the lines.
        Engine.Log += line => Log.Add(line);
    }

    public static string NewEngine(string dataFolder = null)
    {
        Engine.Reset();
        Log.Clear();
        // A fixed seed gives every run the same random picks (loot, invention), so exact values
        // can be asserted.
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
        // The Resources root is set by NewEngine and replaced only when another root is passed.
        Engine.ResourcesRoot = resourcesRoot ?? Engine.ResourcesRoot;
        Engine.LoadFirstScene("App");
        // One frame is run so the App scene has started before the caller goes on.
        Engine.RunFrame();
    }

    // A data folder holding a player who has finished the tutorial: made and saved by the game's own code, in a run of
    // its own (as the tutorial's end leaves it: the first two beasts known, one in lane slot 0, one in the lobby, the
    // tutorial's and the event's rewards taken).
    public static string PastTutorial()
    {
        string folder = Path.Combine(Path.GetTempPath(), "wbw-tests", Guid.NewGuid().ToString("N"));
        OwnProcess.Run(typeof(GameStart), nameof(MakePastTutorial), folder);
        return folder;
    }

    public static void MakePastTutorial(string dataFolder)
    {
        App(dataFolder);
        Engine.RunSeconds(3);
        bool isNew;
        UserProperty.SetBeastDiscovery(1000020, out isNew);
        // Pre-incrementing SerialBeast gives each of the two beasts its own serial.
        UserProperty.BeastSlots[0] = new BeastData(1000020, ++UserProperty.SerialBeast, false, GameHost.GameDB.GetBeastMaxStamina(1000020));
        UserProperty.BeastInLobby.Add(new BeastData(1000010, ++UserProperty.SerialBeast, false, GameHost.GameDB.GetBeastMaxStamina(1000010)));
        UserProperty.Tutorial = 2000;
        UserProperty.Event_EggMeat_181214 = true;
        // The tests count down from these amounts: 3100 candy, 100 gold, 12000 meat. For example,
        // an unlock at 300 candy leaves 2800.
        UserProperty.Candy.Value = 100 + 3000;
        UserProperty.Gold.Value = 100;
        UserProperty.Meat.Value = 2000 + 10000;
        UserProperty.SetEnableSave();
        UserProperty.SaveData(true);
        Engine.Quit();
    }

    public static bool Shows(string text)
    {
        foreach (var shown in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>())
        {
            // Only active text counts, so a closed popup's leftover text never matches.
            if (shown.gameObject.activeInHierarchy && shown.text != null && shown.text.Contains(text))
            {
                return true;
            }
        }
        return false;
    }
}
