using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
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

    /// <summary>The stand-in of the game's servers, started once on a free port; the game reaches it
    /// through the proxy, as with http_proxy.</summary>
    public static readonly GameServer Server = new GameServer();

    static Play()
    {
        WebApplication app = Server.Build(new string[0]);
        app.Urls.Add("http://127.0.0.1:0");
        app.StartAsync().Wait();
        string address = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
        HttpClient.DefaultProxy = new WebProxy(address);
    }

    public static void Fresh()
    {
        Start();
        Server.Clear();
        NordarioSoftware.INABManager.ClearTestPurchases();
        PlayerPrefs.Open(null);
        UnityEngine.Random.seed = 1;
    }

    /// <summary>A new start of the player: no objects, and the statics as the game starts (values as
    /// they were, objects and lists made anew); the prefs stay.</summary>
    static void Start()
    {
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
    }

    /// <summary>A fresh start and the scene loaded with its first frame run; with prefs to set, the
    /// game has been launched once before and the prefs were set since.</summary>
    public static void Load(int scene, Action prefs = null)
    {
        Fresh();
        if (prefs != null)
        {
            Engine.LoadScene(Scenes.Game);
            Engine.Step();
            prefs();
            Start();
        }
        Engine.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>The game scene, past the menu's first frames, with a run started by a tap.</summary>
    public static GameObject Run(Action prefs = null)
    {
        Load(Scenes.Game, prefs);
        Inputs.Wait(0.2f);
        Inputs.Tap(640, 300);
        return GameObject.Find("Player");
    }

    /// <summary>A run on coin pieces only, so nothing but the test's own hazards is met.</summary>
    public static GameObject CoinRun(bool tutorials = false)
    {
        GameObject player = Run(() => PlayerPrefs.SetInt("Tutorials", tutorials ? 1 : 0));
        foreach (LevelPrefabs pool in LevelGeneration.lg.levelPrefabs)
            pool.levels = new UnityEngine.Object[] { Resources.Load("Prefabs/Levels/Test/Coin Run") };
        return player;
    }

    /// <summary>A copy of the prefab on the runner's track, so far ahead of him.</summary>
    public static GameObject Ahead(string prefab, float distance)
    {
        Vector3 at = GameObject.Find("Player").transform.position;
        GameObject original = (GameObject)Resources.Load(prefab);
        return (GameObject)UnityEngine.Object.Instantiate(original, new Vector3(at.x + distance, 0, 43.51751f), original.transform.rotation);
    }

    /// <summary>Owns a gadget for ever and equips it.</summary>
    public static void Equip(string gadget, int index)
    {
        PlayerPrefs.SetInt(gadget + "-Gadget", 1);
        PlayerPrefs.SetInt(gadget + "-GadgetRuns", -1);
        PlayerPrefs.SetInt("LongRun_FirstGadget", index);
    }

    /// <summary>The text of everything the last frame drew.</summary>
    public static string Screen() { return string.Join("\n", GUI.Drawn.Select(e => e.ToString())); }

    /// <summary>The scripts' exceptions, but for the menu's stats fetch, which cannot read the empty
    /// stats store of a newly started server.</summary>
    public static List<Exception> Errors()
    {
        return Engine.Errors.Where(e => !e.StackTrace.Contains("TrackerDisplay.GetStats")).ToList();
    }

    public static GUI.Element Drawn(string text) { return GUI.Drawn.FirstOrDefault(e => e.Text == text); }
}
