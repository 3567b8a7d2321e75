using UnityEngine;
using Xunit;

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

/// <summary>Starts each test from a new player: no objects, clean prefs in memory.</summary>
public static class Play
{
    public static void Fresh()
    {
        Engine.Reset();
        PlayerPrefs.Open(null);
    }
}
