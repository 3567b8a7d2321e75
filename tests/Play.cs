using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

/// <summary>Starts each test as a new start of the player would: the game's statics as at launch,
/// every scene registered, clean prefs in memory, fixed random numbers.</summary>
public static class Play
{
    static Dictionary<FieldInfo, object> launch;

    public static void Fresh()
    {
        // The statics as the game starts: values as they were, objects and lists made anew.
        if (launch == null)
        {
            launch = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(MainMenu3).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) launch[f] = f.GetValue(null);
        }
        foreach (KeyValuePair<FieldInfo, object> s in launch)
        {
            object v = s.Value;
            if (v != null && !(v is string) && !v.GetType().IsValueType) v = Activator.CreateInstance(v.GetType());
            s.Key.SetValue(null, v);
        }
        Scenes.Register();
        PlayerPrefs.Open(null);
        UnityEngine.Random.seed = 1;
    }

    /// <summary>A fresh start with the scene loaded and its first frame run.</summary>
    public static void Load(int scene)
    {
        Fresh();
        Engine.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>The text of everything the last frame drew.</summary>
    public static string Screen() { return string.Join("\n", GUI.Drawn.Select(e => e.ToString())); }

    public static GUI.Element Drawn(string text) { return GUI.Drawn.FirstOrDefault(e => e.Text == text); }
}
