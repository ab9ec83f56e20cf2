using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: loads scene 0 and runs it. Arguments: the background (default Nothing, a random
/// one) and a seed. Commands, one a line: wait SECONDS, click BUTTON, drag NAME DX, quit.
/// </summary>
public static class Program {
    public static void Main(string[] args) {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Scene.targetBackground = args.Length > 0 ? Enum.Parse<BackgroundType>(args[0], true) : BackgroundType.Nothing;
        UnityEngine.Random.InitState(args.Length > 1 ? int.Parse(args[1]) : Environment.TickCount);
        EngineHost.Load(Scene.Build);
        EngineHost.Frame();
        Console.WriteLine(Status());

        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
            if (line.Trim().Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            Console.WriteLine(Run(line));
        }

        EngineHost.Quit();
        Console.WriteLine("saved, bye");
    }

    /// <summary>
    /// Carries out one command and answers with the status line, or why it could not.
    /// </summary>
    public static string Run(string command) {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0]) {
            case "wait" when words.Length == 2:
                EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return Status();
            case "click" when words.Length == 2:
                if (!Scene.buttons.TryGetValue(words[1], out var button))
                    return "no button " + words[1] + "; there are " + string.Join(" ", Scene.buttons.Keys);
                if (!button.isActiveAndEnabled || !button.interactable)
                    return words[1] + " cannot be clicked now";
                button.onClick.Invoke();
                // The click's frame, and the next, where a reloaded scene starts.
                EngineHost.Run(2 * EngineHost.step);
                return Status();
            case "drag" when words.Length == 3:
                if (!Scene.objects.TryGetValue(words[1], out var dragged) || !dragged.activeInHierarchy)
                    return words[1] + " cannot be dragged now";
                dragged.transform.localPosition += new Vector3(float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                EngineHost.Frame();
                return Status();
            default:
                return "commands: wait SECONDS, click BUTTON, drag NAME DX, quit";
        }
    }

    public static string Status() {
        var data = EaSerializable<GameData>.instance;
        var body = Scene.player.GetComponent<PlayerBody>();
        var selected = Scene.shop.currentSelecting;
        return $"timeScale {Time.timeScale} | score {Scene.ui.scoreText.text} | best {data.bestscore} | money {data.money}" +
               $" | panels {string.Join(",", Scene.panels.Where(p => p.activeSelf).Select(p => p.name))} | health {body.health}" +
               $" | enemies left {Alive(Scene.left)} right {Alive(Scene.right)} | selected {(selected == null ? "-" : selected.item.displayName)}";
    }

    /// <summary>
    /// The living enemies that walk with this group.
    /// </summary>
    public static int Alive(Group group) {
        return group.activeEnemies.Distinct().Count(e => e.isActiveAndEnabled && e.health > 0 && e.group == group);
    }
}
