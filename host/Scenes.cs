// The host's part of the Unity player: it builds, in code, the scenes and prefabs the scripts expect
// (objects named and tagged as the scripts look them up, components, inspector values, game data,
// blank placeholder art). Engine scenes are not files here; no game rule is decided in this file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    /// <summary>Build index of each scene the host starts by name.</summary>
    public const int Game = 0, Tutorial = 1, Editor = 2, Failure = 3, Tracker = 4;

    /// <summary>A new player: every scene and resource registered, nothing loaded yet.</summary>
    public static void Register()
    {
        // Reset comes first, so calling Register again starts from an empty engine.
        Engine.Reset();
        Engine.AddScene("Game", BuildGame);
        Engine.AddScene("Tutorial Level", BuildTutorial);
        Engine.AddScene("Level Editor", BuildEditor);
        // The Failure scene builds nothing.
        Engine.AddScene("Failure", () => { });
        Engine.AddScene("Tracker", BuildTracker);
        // Prefabs are registered before any scene loads, because the scene builders read Prefabs'
        // fields.
        Prefabs.Register();
    }

    // ---- helpers ----

    public static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null)
        {
            // a new child starts at its parent's origin, turned as its parent
            go.transform.parent = parent.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
        }
        return go;
    }

    /// <summary>
    /// Sets the local position and returns the same object so calls can chain after Obj.
    /// </summary>
    public static GameObject At(this GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

    /// <summary>
    /// The box is solid unless trigger is passed as true.
    /// </summary>
    public static BoxCollider Box(this GameObject go, Vector3 size, bool trigger = false)
    {
        BoxCollider b = go.AddComponent<BoxCollider>();
        b.size = size;
        b.isTrigger = trigger;
        return b;
    }

    /// <summary>
    /// Makes a child object that holds only an AudioSource.
    /// </summary>
    public static GameObject Sound(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        go.Add<AudioSource>();
        return go;
    }

    /// <summary>
    /// Gives the array or list length Fill uses for a field of that name. Any other field gets 4.
    /// </summary>
    static readonly Dictionary<string, int> sizes = new Dictionary<string, int>
    {
        { "store2Assets", 52 }, { "MenuElements", 5 }, { "challengeTextures", 5 }, { "reviveAssets", 4 },
        { "menuFonts", 4 }, { "notificationBase", 4 }, { "Icons", 3 }, { "inGameHintTextures", 3 },
        { "menuItems", 3 },
    };

    /// <summary>Blank placeholder art: every texture, font and skin the object leaves empty is named after its field.</summary>
    public static T Fill<T>(this T target) where T : class
    {
        // Only public instance fields are visited, and only null fields or empty arrays and lists
        // are filled; set values are kept. Elements are named field[i], so an empty Texture2D[]
        // named menuItems becomes "menuItems[0]" to "menuItems[2]". Fill returns target so it
        // chains after Add.
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type t = f.FieldType;
            object v = f.GetValue(target);
            int n;
            if (!sizes.TryGetValue(f.Name, out n)) n = 4;
            if (t == typeof(Texture2D) && v == null) f.SetValue(target, new Texture2D(f.Name));
            else if (t == typeof(Font) && v == null) f.SetValue(target, new Font(f.Name));
            else if (t == typeof(GUISkin) && v == null) f.SetValue(target, new GUISkin { name = f.Name });
            else if (t == typeof(Texture2D[]) && (v == null || ((Array)v).Length == 0))
            {
                Texture2D[] a = new Texture2D[n];
                for (int i = 0; i < n; i++) a[i] = new Texture2D(f.Name + "[" + i + "]");
                f.SetValue(target, a);
            }
            else if (t == typeof(Font[]) && (v == null || ((Array)v).Length == 0))
            {
                Font[] a = new Font[n];
                for (int i = 0; i < n; i++) a[i] = new Font(f.Name + "[" + i + "]");
                f.SetValue(target, a);
            }
            else if (t == typeof(List<Texture2D>) && (v == null || ((IList)v).Count == 0))
            {
                List<Texture2D> l = new List<Texture2D>();
                for (int i = 0; i < n; i++) l.Add(new Texture2D(f.Name + "[" + i + "]"));
                f.SetValue(target, l);
            }
        }
        return target;
    }

    public static GUITexture Gui(GameObject go, float x, float y, float w, float h, string texture)
    {
        // Adds a GUITexture with the given pixel inset and a placeholder texture of the given
        // name.
        GUITexture g = go.Add<GUITexture>();
        g.pixelInset = new Rect(x, y, w, h);
        g.texture = new Texture2D(texture);
        return g;
    }

    // ---- the game scene ----

    static void BuildGame()
    {
        // The player comes first: the tap that starts a run must not also reach his ability.
        GameObject player = Player();
        GameObject menu = Obj("Main Menu");

        // The camera starts 6 ahead of the player on x, matching the follow offset's x of 6.
        GameObject camera = Obj("Main Camera", null, "MainCamera").At(player.transform.position.x + 6, 4, 33.50432f);
        camera.Add<Camera>();
        camera.Add<BlurEffect>().enabled = false;
        camera.Add<AudioListener>();
        CameraController follow = camera.Add<CameraController>();
        follow.focusObject = player;
        follow.cameraOffset = new Vector3(6, 4, -10);
        follow.lerpSpeed = 3;

        Obj("Directional light").Add<Light>();
        GameObject analytics = Obj("GAv3");
        analytics.Add<GoogleAnalytics>();

        GameObject basic = Prefabs.Piece("Basic", false);
        // The Basic piece is placed 20 units past the player, on the lane's z of 43.51751.
        basic.transform.position = new Vector3(player.transform.position.x + 20, 0, 43.51751f);

        GameObject shadow = Obj("Shadow");
        shadow.Add<Shadow>();

        // MainMenu finds this object by the name "My Spy Camera", so it must be created before
        // MainMenu runs and keep that name.
        GameObject spyCamera = Obj("My Spy Camera").At(player.transform.position.x, 2, 38);
        Camera spy = spyCamera.Add<Camera>();
        spy.enabled = false;

        MainMenu(menu, player);
    }

    static GameObject Player()
    {
        // The player starts at x −440 on the lane and faces +x with a 90° turn.
        GameObject player = Obj("Player", null, "MainCharacter").At(-440, 0.1f, 43.51751f);
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        player.Add<AudioSource>();
        Rigidbody body = player.Add<Rigidbody>();
        body.mass = 1;
        CapsuleCollider capsule = player.Add<CapsuleCollider>();
        capsule.center = new Vector3(0, 1, 0);
        capsule.radius = 0.4296565f;
        capsule.height = 2.1f;

        GameObject model = Obj("Spy", player);
        model.Add<Animator>();
        model.Add<Animation>().clips = new[] { "Idle" };

        GameObject[] bodyParts = new GameObject[4];
        for (int i = 0; i < bodyParts.Length; i++)
        {
            bodyParts[i] = Obj("Body " + i, model);
            bodyParts[i].Add<MeshRenderer>();
        }

        GameObject baton = Obj("Baton", model);
        baton.Add<TrailRenderer>();
        GameObject taser = Obj("Taser", model);
        taser.Add<LineRenderer>().enabled = false;
        GameObject grapple = Obj("Grapple", model);
        GameObject gun = Sound("Gun", model);

        // Fill runs right after Add, so the fields set below overwrite its placeholders.
        PlayerController2 controller = player.Add<PlayerController2>().Fill();
        controller.newFemale = model;
        controller.bodyParts = bodyParts;
        controller.sounds = new[] { Sound("Jump Sound", player), Sound("Footsteps", player), Sound("Slide Sound", player) };
        controller.respawnParticle = Prefabs.Particle;
        controller.GadgetObjs = new[] { baton, taser, grapple };
        controller.runSpeed = 8;
        controller.curRunSpeed = 8;

        GadgetHandler gadgets = player.Add<GadgetHandler>();
        // The gadget handler and the controller hold the same three objects in the same order.
        gadgets.allGadgets = new[] { baton, taser, grapple };
        gadgets.bulletObj = Prefabs.Bullet;
        gadgets.taserBulletObj = Prefabs.Bullet;
        gadgets.clonePrefab = Prefabs.Clone;
        gadgets.gun = gun;
        gadgets.elec = new Material(Shader.Find("Electric"));
        gadgets.gadgetSounds = new[] { Sound("Pistol Sound", player), Sound("Taser Sound", player) };
        return player;
    }

    static void MainMenu(GameObject menu, GameObject player)
    {
        menu.Add<AudioSource>();

        // Fill fills the blank art first, and the assignments below then replace the fields they
        // name.
        UI ui = menu.Add<UI>().Fill();
        ui.mainCharacter = player;
        GameObject hud = Obj("HUD", menu);
        ui.HUD = Gui(hud, 0, 690, 250, 110, "HUD");
        // UI gives these two insets measured down from the top of the screen
        ui.UIElements = Gui(Obj("UI Elements", menu).At(0, 1, 0), 0, -120, 1280, 110, "UIElements");
        ui.pauseMenuGT = Gui(Obj("Pause Menu", menu).At(0, 1, 0), 0, -800, 1280, 800, "pauseMenu");
        ui.pauseMenuGT.enabled = false;
        ui.inGameHintsGT = Gui(Obj("In Game Hints", menu), 240, 100, 800, 600, "inGameHints");
        ui.inGameHintsGT.enabled = false;
        ui.gadgetWheel = Gui(Obj("Gadget Wheel", menu), 0, 0, 0, 0, "gadgetWheel");
        ui.gadgetWheel.enabled = false;
        ui.completeParticle = Prefabs.Particle;
        ui.failParticle = Prefabs.Particle;

        // Tap2Connect starts first: MainMenu3.Start logs a returning user in through its instance
        Tap2Connect connect = menu.Add<Tap2Connect>().Fill();
        connect.menuObject = menu;
        connect.features = new Tap2Connect.FeatureList[0];
        MainMenu3 main = menu.Add<MainMenu3>().Fill();
        main.ApplicationVersion = 1.0f;
        main.gadgets = Data.Gadgets();
        main.abilities = Data.Abilities();
        main.outfits = Data.Outfits();
        main.utilities = Data.Utilities();
        main.coins = Data.CoinPacks();
        main.rewardTypes = new[] { "Coins", "Discount" };
        main.updateTime = 30;
        main.products = new[] { "remove_ads", "coin_hack", "coin_pack_1", "coin_pack_2", "coin_pack_3", "coin_pack_4", "coin_pack_5" };
        main.subscritions = new string[0];
        main.levelPrefab = Prefabs.LevelHandler;
        main.tap2Connect = menu;
        // Succeeds only because BuildGame created "My Spy Camera" before calling this method.
        main.mySpyCamera = GameObject.Find("My Spy Camera").GetComponent<Camera>();
        main.gameLogo = Gui(Obj("Game Logo", menu), 340, 500, 600, 200, "gameLogo");
        main.gameLogo.enabled = false;
        main.ClickIconObj = Prefabs.ClickIcon;
        GameObject models = Obj("Menu Models");
        main.gadgetObjs = new[] { Obj("Menu Baton", models), Obj("Menu Pistol", models), Obj("Menu Taser", models) };
        // One menu model per outfit, 5 with the current data, so the two arrays keep the same
        // length.
        main.outfitObjs = new GameObject[main.outfits.Count];
        for (int i = 0; i < main.outfitObjs.Length; i++) main.outfitObjs[i] = Obj("Outfit " + i, models);

        menu.Add<GameOver>().Fill();
        menu.Add<Notification>().Fill();
        SoundManager sound = menu.Add<SoundManager>();
        sound.music = new List<GameObject> { Sound("Menu Music", menu), Sound("Run Music", menu) };
        // every effect source: the alarm first, the menu's, the player's and his children's, the hacking piece's
        sound.soundEffects = new List<GameObject> { Sound("Alarm", menu), menu };
        // This gathers the AudioSource of every object under the player, including the jump,
        // footstep, slide, gun, pistol and taser sounds, plus those of the shared hacking piece
        // prefab, which needs Prefabs.Register to have run.
        foreach (GameObject owner in new[] { player, Prefabs.LevelHandler.GetComponent<LevelGeneration>().hackingPiece })
            foreach (AudioSource source in owner.GetComponentsInChildren<AudioSource>()) sound.soundEffects.Add(source.gameObject);
        TutorialSystem tutorials = menu.Add<TutorialSystem>();
        tutorials.tutorialTypes = new List<TutorialSystem.tutCategory>();
        // Eight tutorial categories, set by name only.
        foreach (string c in new[] { "LaserJump", "LaserSlide", "LaserActiveMove", "LaserPistol", "CameraDodge", "GuardBaton", "GuardPistol", "GuardTaser" })
            tutorials.tutorialTypes.Add(new TutorialSystem.tutCategory { catName = c });
        menu.Add<MissionHandler>();
        menu.Add<TapPrefs>();
        menu.Add<Gesture>();
        menu.Add<Statistics>();
    }

    // ---- the other scenes ----

    /// <summary>The game scene under the name "Tutorial Level", where the run starts at once; its track
    /// comes from a level handler of its own, as no menu makes one.</summary>
    static void BuildTutorial()
    {
        BuildGame();
        // The copy is renamed to the plain "Level Handler" so it keeps the name the template was
        // built with.
        UnityEngine.Object.Instantiate(Prefabs.LevelHandler).name = "Level Handler";
        GameObject tutorial = Obj("Tutorial");
        Tutorial t = tutorial.Add<Tutorial>().Fill();
        t.player = GameObject.Find("Player");
        t.background = Gui(Obj("Tutorial Background", tutorial), 0, 0, 1280, 800, "tutorialBackground");
        t.tutorialIcons = new GUITexture[3];
        // All three tutorial icons share one 200×200 inset at (540, 300).
        for (int i = 0; i < 3; i++) t.tutorialIcons[i] = Gui(Obj("Tutorial Icon " + i, tutorial), 540, 300, 200, 200, "tutorialIcons[" + i + "]");
    }

    static void BuildEditor()
    {
        // The editor scene holds only a camera carrying the Level component and a light.
        GameObject camera = Obj("Main Camera", null, "MainCamera").At(-25, -10, 40);
        camera.Add<Camera>();
        camera.Add<Level>();
        Obj("Directional light").Add<Light>();
    }

    static void BuildTracker()
    {
        GameObject camera = Obj("Main Camera", null, "MainCamera");
        camera.Add<Camera>();
        // The tracker scene is one camera whose TrackerDisplay has its blank art filled.
        camera.Add<TrackerDisplay>().Fill();
    }
}
