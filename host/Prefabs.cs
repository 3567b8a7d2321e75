// The host's part of the Unity player: prefabs and resources under the paths the scripts load,
// built in code with blank placeholder art.
using System.Collections.Generic;
using UnityEngine;

public static class Prefabs
{
    /// <summary>
    /// These fields are filled only by Register and stay null until it runs. Scenes reads Particle,
    /// Bullet, Clone, ClickIcon and LevelHandler, and Piece copies Coin, so Coin must exist before
    /// any coin-bearing piece is built.
    /// </summary>
    public static GameObject Particle, Bullet, Clone, ClickIcon, LevelHandler, Coin;

    /// <summary>Track pieces by pool, as LevelGeneration's levelPrefabs holds them.</summary>
    public static List<Object[]> Pools;

    /// <summary>
    /// Makes a root object with no parent through Scenes.Obj. Objects made this way are never
    /// children, even when they are stored on another prefab's component.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged")
    {
        return Scenes.Obj(name, null, tag);
    }

    /// <summary>
    /// Builds and registers every prefab and resource while Engine.PrefabMode is on. The order
    /// matters: Particle comes first because the coin icon, bullet and coin use it, Coin is built
    /// before the pools because Piece copies it, and the traps are built before the pools because
    /// With copies them.
    /// </summary>
    public static void Register()
    {
        Engine.PrefabMode = true;
        try
        {
            Particle = Make("Death Particle");
            Particle.Add<ParticleSystem>();
            // One particle object is registered under two resource paths, so a load from either
            // path returns the same object.
            Engine.AddResource("Particles/Death Particle", Particle);
            Engine.AddResource("Prefabs/Particles/Death Particle", Particle);

            GameObject icon = Make("TapCoin_Icon");
            Scenes.Gui(icon, 0, 0, 30, 30, "TapCoin_Icon");
            icon.Add<CoinAnimation>().collectParticle = Particle;
            Engine.AddResource("Prefabs/Environment/TapCoin_Icon", icon);

            Bullet = Make("Bullet");
            PlayerBullet bullet = Bullet.Add<PlayerBullet>();
            bullet.bulletSpeed = 40;
            bullet.particle = Particle;
            // The explosion sound is a separate root object and is not made a child of the bullet.
            bullet.explosionSound = Make("Explosion Sound");
            bullet.explosionSound.Add<AudioSource>();

            Clone = Make("Clone", "CloneCharacter");
            Engine.AddResource("Prefabs/Characters/Clone", Clone);
            Clone.Add<CloneHandler>();
            Clone.Box(new Vector3(0.8f, 2, 0.8f)).isTrigger = true;
            Clone.Add<Rigidbody>().isKinematic = true;
            Scenes.Obj("Clone Model", Clone).Add<Animator>();

            ClickIcon = Make("Click Icon");
            ClickIcon.Add<ClickIcon>();

            GameObject bot = Make("CompanionBot", "ComBot");
            bot.Add<CompanionBot>();
            // The bot's LineRenderer starts disabled.
            bot.Add<LineRenderer>().enabled = false;
            GameObject drone = Scenes.Obj("Drone", bot);
            drone.Add<Animation>().clips = new[] { "MoveForward", "UseActive" };
            // Builds the empty name chain Drone/BOT/Body/Cover; only the names and the nesting are
            // set.
            Scenes.Obj("Cover", Scenes.Obj("Body", Scenes.Obj("BOT", drone)));
            Engine.AddResource("Prefabs/Gadgets/CompanionBot", bot);

            Engine.AddResource("Textures/CustomSkin", new GUISkin { name = "CustomSkin" });

            // the level editor's empty section
            GameObject level = Make("Level");
            // The empty section's floor is as long as a track piece's floor, and its center is
            // lowered by half its height so the top face lies at y = 0.
            Scenes.Obj("Floor", level, "Floor").Box(new Vector3(63.6213f, 1, 10)).center = new Vector3(0, -0.5f, 0);
            Engine.AddResource("Prefabs/Environment/Level", level);

            Coin = Make("TapCoin");
            Coin.Add<CollectCoin>().collectParticle = Particle;
            Engine.AddResource("Prefabs/Environment/TapCoin", Coin);

            // The three guard resources are built by Guard and differ only in their names.
            foreach (string name in new[] { "Guard", "Guard_Baton", "Guard_Gun" })
                Engine.AddResource("Prefabs/Characters/" + name, Guard(name));

            GameObject missile = Make("Missile");
            missile.Box(new Vector3(0.5f, 0.5f, 2));
            missile.Add<Missile>().warning = new Texture2D("warning");
            Engine.AddResource("Prefabs/Traps/Missile", missile);
            GameObject enemyBullet = Make("Enemy Bullet");
            // The enemy bullet is not registered as a resource; it reaches the game only through
            // the Turret's Bullet field.
            enemyBullet.Box(new Vector3(0.3f, 0.3f, 0.6f), true);
            enemyBullet.Add<EnemyBullet>();

            // Later code uses these indices: 0 laser trap, 1 blocker, 2 steam, 3 two-pipe steam, 4
            // camera, 5 turret, 6 moving laser. Each trap is registered under its own name, for
            // example "Prefabs/Traps/Laser Trap".
            GameObject[] traps = { LaserTrap(), Blocker(), Steam(), TwoPipeSteam(), SecurityCamera(), Turret(enemyBullet), MovingLaser() };
            foreach (GameObject trap in traps) Engine.AddResource("Prefabs/Traps/" + trap.name, trap);

            // LevelGeneration leaves a piece's length again after a piece whose name starts with L:
            // only long pieces may be named so.
            Pools = new List<Object[]>();
            // The pools grow cumulatively from one shared list. ToArray takes a snapshot each
            // time, so earlier pools keep their size: pool 0 has 2 pieces, pool 1 has 4, pool 2
            // has 6, and pools 3 to 9 have 9.
            List<Object> pool = new List<Object> { Piece("Coin Run", true), With(Piece("Power Box Run", false), traps[0]) };
            Pools.Add(pool.ToArray());
            pool.Add(With(Piece("Blocker Run", true), traps[1]));
            pool.Add(With(Piece("Steam Run", false), traps[2]));
            Pools.Add(pool.ToArray());
            // The guard piece copies the "Guard" resource registered above, which is loaded back
            // by its path.
            pool.Add(With(Piece("Guard Run", true), Resources.Load("Prefabs/Characters/Guard") as GameObject));
            pool.Add(With(Piece("Camera Run", false), traps[4]));
            Pools.Add(pool.ToArray());
            pool.Add(With(Piece("Two Pipe Run", false), traps[3]));
            pool.Add(With(Piece("Turret Run", false), traps[5]));
            pool.Add(With(Piece("Moving Laser Run", false), traps[6]));
            // i runs from 3 to 9, adding seven identical snapshots, so Pools ends with 10 entries.
            for (int i = 3; i < 10; i++) Pools.Add(pool.ToArray());
            // Each piece is registered under the Test folder by name, for example
            // "Prefabs/Levels/Test/Coin Run".
            foreach (Object piece in pool) Engine.AddResource("Prefabs/Levels/Test/" + piece.name, piece);

            LevelHandler = Make("Level Handler", "LevelHandler");
            LevelGeneration generation = LevelHandler.Add<LevelGeneration>();
            generation.levelPrefabs = new List<LevelPrefabs>();
            // The pools are wrapped in the same order, so levelPrefabs[n] holds Pools[n].
            foreach (Object[] pieces in Pools) generation.levelPrefabs.Add(new LevelPrefabs(pieces));
            generation.hackingPiece = HackingPiece();
            Engine.AddResource("Prefabs/Levels/Hacking Piece", generation.hackingPiece);
            MissileLauncher launcher = LevelHandler.Add<MissileLauncher>();
            // A full-screen 1280×800 alert texture sits on the level handler and stays hidden
            // until something enables it.
            launcher.alertTexture = Scenes.Gui(LevelHandler, 0, 0, 1280, 800, "alert");
            launcher.alertTexture.enabled = false;
        }
        finally
        {
            // Turns PrefabMode back off even when a step above throws.
            Engine.PrefabMode = false;
        }
    }

    /// <summary>A guard facing the runner, his view cone reaching 8 units toward him.</summary>
    public static GameObject Guard(string name)
    {
        // The 270° turn about y points the guard's local forward axis along world −x, toward a
        // runner who comes from lower x.
        GameObject guard = Scenes.Obj(name, null, "Guard");
        guard.transform.rotation = Quaternion.Euler(0, 270, 0);
        guard.Box(new Vector3(1, 2, 1), true).center = new Vector3(0, 1, 0);
        Scenes.Obj("Guard Model", guard).Add<Animator>();
        // The view box is 8 deep and centered 4 ahead, so it spans local z 0 to 8, which becomes 8
        // units toward the runner.
        GameObject view = Scenes.Obj("Guard View", guard).At(0, 1, 4);
        view.layer = Physics.IgnoreRaycastLayer;
        view.Box(new Vector3(2, 2, 8), true);
        view.Add<MeshRenderer>();
        GuardView cone = view.Add<GuardView>();
        cone.parentObject = guard;
        cone.detectedTexture = new Texture2D("detectedTexture");
        Guard g = guard.Add<Guard>();
        g.guardView = view;
        // A baton kill on this guard takes two upward swipes.
        g.batonKill = new[] { Gesture.Swipe.Up, Gesture.Swipe.Up };
        return guard;
    }

    /// <summary>A copy of the trap 10 units past the piece's middle, on the runner's lane.</summary>
    static GameObject With(GameObject piece, GameObject trap)
    {
        // The copy keeps the trap's own name. The method returns the piece rather than the copy,
        // so calls can nest inside the pool list.
        GameObject copy = (GameObject)Object.Instantiate(trap);
        copy.name = trap.name;
        copy.transform.parent = piece.transform;
        copy.transform.localPosition = new Vector3(10, 0, 0);
        return piece;
    }

    static GameObject Child(GameObject parent, string name, float x, float y, float z)
    {
        return Scenes.Obj(name, parent).At(x, y, z);
    }

    /// <summary>A laser trap: a power box beside the lane over six lasers across it at fixed
    /// heights, 5 the lowest, 3 and 4 low enough to jump, 0-2 at head height so a slide passes under.</summary>
    static LaserTrap PowerBox(GameObject parent)
    {
        // The power box sits at (−3, 2.5, 3.5) on the parent, and each laser at (3, h − 2.5, −3.5)
        // under the power box. Together these place every laser at (0, h, 0) on the parent. For
        // laser 5 this gives 0.3 − 2.5 + 2.5 = 0.3.
        GameObject power = Child(parent, "Laser Power Box", -3, 2.5f, 3.5f);
        power.tag = "HitInteraction";
        power.Box(new Vector3(0.6f, 0.6f, 0.3f), true);
        power.Add<MeshRenderer>();
        power.Add<ScreenPos>().hitIcon = new Texture2D("hitIcon");
        LaserTrap trap = power.Add<LaserTrap>();
        // Index i gives laser i's height above the parent. The lasers are long across the lane (6
        // on z) and thin in height.
        float[] heights = { 1.8f, 2.2f, 2.6f, 1.4f, 1.0f, 0.3f };
        trap.lasers = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject laser = Child(power, "Laser " + i, 3, heights[i] - 2.5f, -3.5f);
            laser.layer = Physics.IgnoreRaycastLayer;
            laser.Box(new Vector3(0.2f, 0.15f, 6), true);
            laser.Add<MeshRenderer>();
            laser.Add<Laser>();
            // Only laser 0 gets the LaserMove clip.
            if (i == 0) laser.Add<Animation>().clips = new[] { "LaserMove" };
            trap.lasers[i] = laser;
        }
        return trap;
    }

    static GameObject LaserTrap()
    {
        GameObject root = Make("Laser Trap");
        PowerBox(root);
        return root;
    }

    /// <summary>A sensor across the lane and two blockers beside it that close in on the lane.</summary>
    static GameObject Blocker()
    {
        GameObject root = Make("Blocker");
        // The sensor spans the lane 8 units before the blockers, which stand at z +4 and z −4 on
        // either side.
        GameObject sensor = Child(root, "BlockerSen", -8, 1, 0);
        sensor.tag = "HitInteraction";
        sensor.Box(new Vector3(0.5f, 2, 4), true);
        sensor.Add<MeshRenderer>();
        BlockerSen sen = sensor.Add<BlockerSen>();
        sen.detectedTexture = new Texture2D("detectedTexture");
        GameObject[] blockers = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            blockers[i] = Child(root, "Blocker " + (i + 1), 0, 1, i == 0 ? 4 : -4);
            blockers[i].Box(new Vector3(1, 2, 1.2f), true);
            Blocker b = blockers[i].Add<Blocker>();
            b.enabled = false;
            b.Side = true;
            b.ActivateDic = 12;
            // 43.51751 is the lane's z used for the player and the Basic piece in Scenes, so the
            // two blockers target half a unit on either side of it.
            b.SidePosition = 43.51751f + (i == 0 ? 0.5f : -0.5f);
        }
        sen.BlockerOne = blockers[0];
        sen.BlockerTwo = blockers[1];
        return root;
    }

    /// <summary>
    /// Each vent is a 1×2×4 trigger box across the lane, 1 up, at offset x, with a particle system
    /// on the same object.
    /// </summary>
    static GameObject Vent(GameObject parent, string name, float x)
    {
        GameObject vent = Child(parent, name, x, 1, 0);
        vent.layer = Physics.IgnoreRaycastLayer;
        vent.Box(new Vector3(1, 2, 4), true);
        vent.Add<ParticleSystem>();
        return vent;
    }

    /// <summary>A vent that steams on and off across the lane.</summary>
    static GameObject Steam()
    {
        GameObject root = Make("Steam Vent");
        GameObject vent = Vent(root, "Steam", 0);
        SteamGas gas = vent.Add<SteamGas>();
        // The vent's own particle system is the only one this gas switches, starting on, 2 seconds
        // on and 3 off.
        gas.particles = new[] { vent };
        gas.OffandOn = true;
        gas.on = true;
        gas.timeOn = 2;
        gas.timeOff = 3;
        return root;
    }

    /// <summary>Two vents that steam by turns, each with its killing collider.</summary>
    static GameObject TwoPipeSteam()
    {
        GameObject root = Make("Two Pipe Steam");
        SteamGasTwoPipe gas = root.Add<SteamGasTwoPipe>();
        gas.SteamOne = new[] { Vent(root, "Steam One", -2) };
        gas.SteamTwo = new[] { Vent(root, "Steam Two", 2) };
        // each pipe harmless and quiet until its own turn switches it on
        foreach (GameObject vent in new[] { gas.SteamOne[0], gas.SteamTwo[0] })
        {
            vent.Add<SteamCollider>();
            vent.collider.enabled = false;
            vent.particleSystem.enableEmission = false;
        }
        gas.on = true;
        gas.timeOn = 5;
        gas.timeOff = 5;
        return root;
    }

    /// <summary>"Security Camera" sweeping on the wall; two children down, its view over the lane
    /// before it, above a sliding runner's head.</summary>
    static GameObject SecurityCamera()
    {
        GameObject root = Make("Security Camera", "HitInteraction");
        // The hit box, the icon offset and the pivot below all use the point (0, 4, 3), so the
        // camera's shootable part sits where it is drawn to turn.
        root.Box(new Vector3(0.8f, 0.8f, 0.8f), true).center = new Vector3(0, 4, 3);
        root.Add<Animation>().clips = new[] { "Sweep" };
        ScreenPos icon = root.Add<ScreenPos>();
        icon.hitIcon = new Texture2D("hitIcon");
        icon.offset = new Vector3(0, 4, 3);
        GameObject pivot = Child(root, "Camera Pivot", 0, 4, 3);
        // Relative to the root, the view lands at (−5.5, 2.2, 0). With a height of 2 it spans y
        // 1.2 to 3.2, ahead of the camera toward lower x.
        GameObject view = Child(pivot, "Camera View", -5.5f, -1.8f, -3);
        view.layer = Physics.IgnoreRaycastLayer;
        view.Box(new Vector3(3, 2, 4), true);
        view.Add<MeshRenderer>();
        SecurityCamera camera = view.Add<SecurityCamera>();
        camera.detectedTexture = new Texture2D("detectedTexture");
        // The score trigger hangs under the root at (0, −3, −3), not under the pivot, so it does
        // not turn with the sweep.
        camera.scoreTrigger = Child(root, "Score Trigger", 0, -3, -3);
        camera.cameraObj = root;
        camera.moveCamera = pivot;
        camera.lightField = view;
        return root;
    }

    /// <summary>A turret whose field reaches 8 units toward the runner; its muzzle faces him.</summary>
    static GameObject Turret(GameObject bullet)
    {
        GameObject root = Make("Turret");
        GameObject body = Child(root, "Turret Body", 0, 3, 0);
        body.Add<Animation>().clips = new[] { "Close" };
        // The field is centered 4 toward lower x and is 8 long, so it spans x −8 to 0 in front of
        // the turret.
        GameObject field = Child(root, "Turret Field", -4, 1, 0);
        field.layer = Physics.IgnoreRaycastLayer;
        field.Box(new Vector3(8, 2, 4), true);
        field.Add<MeshRenderer>();
        Turret turret = field.Add<Turret>();
        turret.AnimTurret = body;
        // The muzzle lands at (−1, 2, 0) relative to the root. Its 270° turn faces it toward lower
        // x, like the guard.
        turret.Shoot = Child(body, "Muzzle", -1, -1, 0);
        turret.Shoot.transform.rotation = Quaternion.Euler(0, 270, 0);
        turret.Bullet = bullet;
        turret.detectedTexture = new Texture2D("detectedTexture");
        turret.lightField = field;
        return root;
    }

    /// <summary>A laser that slides between a back and a forward stop.</summary>
    static GameObject MovingLaser()
    {
        GameObject root = Make("Moving Laser");
        Child(root, "Back", -6, 1, 0).Box(new Vector3(0.2f, 4, 6), true);
        Child(root, "Forward", 6, 1, 0).Box(new Vector3(0.2f, 4, 6), true);
        GameObject mover = Child(root, "Laser Mover", 0, 0, 0);
        mover.Add<Rigidbody>().isKinematic = true;
        mover.Box(new Vector3(0.2f, 0.2f, 6), true).center = new Vector3(0, 3.5f, 0);
        MovingLaser moving = mover.Add<MovingLaser>();
        // These lookups find the two stops by the names given two lines up, so a renamed stop
        // breaks this lookup.
        moving.Back = root.transform.Find("Back").gameObject;
        moving.Forward = root.transform.Find("Forward").gameObject;
        moving.Moving = 3;
        // The power box is a child of the mover, so its lasers travel with it between the stops.
        LaserTrap trap = PowerBox(mover);
        trap.overrideRandom = true;
        trap.laserType = LaserType.Slide;
        return root;
    }

    /// <summary>The level's end: the hacking mini-game's board (rings, nodes, end nodes and firewalls
    /// are GUITextures) and a door that opens as the runner reaches it.</summary>
    static GameObject HackingPiece()
    {
        GameObject piece = Piece("Hacking Piece", false);
        GameObject board = Child(piece, "Hacking", 0, 0, 0);
        board.Add<AudioSource>();
        board.Add<Animation>().clips = new[] { "HackComplete" };
        Hacking hacking = board.Add<Hacking>();
        hacking._enabled = true;
        hacking.circleNum = 3;
        hacking.timeToComplete = 30;
        string[] assets = { "Circle", "Node", "End Node", "Firewall" };
        hacking.hackingAssets = new GameObject[assets.Length];
        for (int i = 0; i < assets.Length; i++)
        {
            // Each hacking asset is its own root template with a white 60×60 GUITexture.
            hacking.hackingAssets[i] = Make(assets[i]);
            Scenes.Gui(hacking.hackingAssets[i], 0, 0, 60, 60, "hackingAssets[" + i + "]").color = Color.white;
        }
        // The door trigger sits at x 14 and the door at x 20, so the trigger is reached 6 units
        // before the door.
        GameObject door = Child(piece, "Door", 20, 2, 0);
        door.Add<Animation>().clips = new[] { "Open" };
        door.Add<AudioSource>();
        GameObject trigger = Child(piece, "Door Trigger", 14, 1, 0);
        trigger.Box(new Vector3(1, 2, 4), true);
        trigger.layer = Physics.IgnoreRaycastLayer;
        trigger.Add<HackingTrigger>().doorOBJ = door;
        return piece;
    }

    /// <summary>A track piece 63.6213 long: a floor tagged Floor, coins along it, and the clean-up marker.</summary>
    public static GameObject Piece(string name, bool coins)
    {
        GameObject piece = Scenes.Obj(name);
        GameObject floor = Scenes.Obj("Floor", piece, "Floor");
        floor.Box(new Vector3(63.6213f, 1, 10)).center = new Vector3(0, -0.5f, 0);
        // the roof the grav boots run on
        Scenes.Obj("Roof", piece, "Floor").At(0, 7.5f, 0).Box(new Vector3(63.6213f, 1, 10));
        Scenes.Obj("Destroy Marker", piece).Add<Destroy>();
        // With coins on, five copies of Coin go at x −20, −10, 0, 10 and 20, height 1. This needs
        // Register to have set Coin first.
        if (coins)
            for (int i = 0; i < 5; i++)
            {
                GameObject coin = (GameObject)Object.Instantiate(Coin);
                coin.name = "TapCoin";
                coin.transform.parent = piece.transform;
                coin.transform.localPosition = new Vector3(-20 + i * 10, 1, 0);
            }
        return piece;
    }
}
