using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scene afresh for a test: a new save folder, a fixed seed, the log captured.
/// </summary>
static class Play {
    public static StringWriter log;

    public static void Load(BackgroundType background, int seed = 1) {
        EngineHost.Quit();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        UnityEngine.Random.InitState(seed);
        Scene.targetBackground = background;
        Console.SetOut(log = new StringWriter());
        EngineHost.Load(Scene.Build);
        EngineHost.Frame();
    }

    /// <summary>
    /// Loads, clicks Play, and gives the player the health to outlive the enemies for a while.
    /// </summary>
    public static void Begin(BackgroundType background, int seed = 1) {
        Load(background, seed);
        Program.Run("click Play");
        Get<PlayerBody>("Player").health = 100;
    }

    public static T Get<T>(string name) {
        return Scene.objects[name].GetComponent<T>();
    }

    public static T[] Live<T>() where T : Component {
        return Engine.Live<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();
    }

    public static int Heard(string clip) {
        return log.ToString().Split('\n').Count(l => l.StartsWith("sound: " + clip));
    }
}
