// The start: plays the Unity player's part. It registers the scenes, loads the chosen one and reads
// commands, one per line, from standard input (README). Settings: PLAYERPREFS_FILE names the prefs
// file (default playerprefs.json), RANDOM_SEED fixes the random numbers.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // With no argument the scene is "game". Any name outside the four known ones gives −1 and
        // exit code 2.
        string scene = args.Length > 0 ? args[0] : "game";
        int index = scene == "tutorial" ? Scenes.Tutorial : scene == "editor" ? Scenes.Editor
            : scene == "tracker" ? Scenes.Tracker : scene == "game" ? Scenes.Game : -1;
        if (index < 0)
        {
            Console.Error.WriteLine("usage: Host [game|tutorial|editor|tracker]");
            return 2;
        }
        // Scenes and prefabs are registered first, then prefs are opened and the seed set, all
        // before the scene loads. This lets the scene's first frame see them.
        Scenes.Register();
        PlayerPrefs.Open(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json");
        string seed = Environment.GetEnvironmentVariable("RANDOM_SEED");
        // int.Parse throws if RANDOM_SEED is not a whole number.
        if (seed != null) UnityEngine.Random.seed = int.Parse(seed);
        Engine.LoadScene(index);
        Engine.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Run(line.Trim())) break;
        }
        // Prefs are saved both at end of input and after quit.
        PlayerPrefs.Save();
        return 0;
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same whatever the machine's locale.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>One command; false on quit.</summary>
    public static bool Run(string line)
    {
        // Runs of spaces collapse, so the arguments are read by position from w[1] onward.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        switch (w[0])
        {
            case "tap": Inputs.Tap(F(w[1]), F(w[2])); break;
            case "swipe": Inputs.Swipe(F(w[1]), F(w[2]), F(w[3]), F(w[4])); break;
            case "press": Input.SetPointer(F(w[1]), F(w[2])); Input.Press(0); Engine.Step(); break;
            case "move": Input.SetPointer(F(w[1]), F(w[2])); Engine.Step(); break;
            case "release": Input.Release(0); Engine.Step(); break;
            // Key names match KeyCode members case-insensitively.
            case "key": Input.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); Engine.Step(); break;
            // Takes everything after "type " in the trimmed line, so the typed text keeps its
            // inner spaces.
            case "type": Input.Type(line.Substring(5)); Engine.Step(); break;
            case "wait": Inputs.Wait(F(w[1])); break;
            // Prints every element in GUI.Drawn, one per line.
            case "screen": foreach (GUI.Element e in GUI.Drawn) Console.WriteLine(e); break;
            case "quit": return false;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
        return true;
    }
}
