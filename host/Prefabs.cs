// The host's part of the Unity player: prefabs and resources under the paths the scripts load,
// built in code with blank placeholder art.
using System.Collections.Generic;
using UnityEngine;

public static class Prefabs
{
    public static GameObject Particle, Bullet, Clone, ClickIcon, LevelHandler, Coin;

    /// <summary>Track pieces by pool, as LevelGeneration's levelPrefabs holds them.</summary>
    public static List<Object[]> Pools;

    static GameObject Make(string name, string tag = "Untagged")
    {
        return Scenes.Obj(name, null, tag);
    }

    public static void Register()
    {
        Engine.PrefabMode = true;
        try
        {
            Particle = Make("Death Particle");
            Particle.Add<ParticleSystem>();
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
            bullet.explosionSound = Make("Explosion Sound");
            bullet.explosionSound.Add<AudioSource>();

            Clone = Make("Clone", "CloneCharacter");
            Clone.Add<CloneHandler>();
            Clone.Box(new Vector3(0.8f, 2, 0.8f)).isTrigger = true;
            Clone.Add<Rigidbody>().isKinematic = true;
            Scenes.Obj("Clone Model", Clone).Add<Animator>();

            ClickIcon = Make("Click Icon");
            ClickIcon.Add<ClickIcon>();

            GameObject bot = Make("CompanionBot", "ComBot");
            bot.Add<CompanionBot>();
            bot.Add<LineRenderer>().enabled = false;
            GameObject drone = Scenes.Obj("Drone", bot);
            drone.Add<Animation>().clips = new[] { "MoveForward", "UseActive" };
            Scenes.Obj("Cover", Scenes.Obj("Body", Scenes.Obj("BOT", drone)));
            Engine.AddResource("Prefabs/Gadgets/CompanionBot", bot);

            Engine.AddResource("Textures/CustomSkin", new GUISkin { name = "CustomSkin" });

            Coin = Make("TapCoin");
            Coin.Add<CollectCoin>().collectParticle = Particle;

            foreach (string name in new[] { "Guard", "Guard_Baton", "Guard_Gun" })
                Engine.AddResource("Prefabs/Characters/" + name, Guard(name));

            Pools = new List<Object[]>();
            for (int i = 0; i < 10; i++) Pools.Add(new Object[] { Piece("Run " + (i + 1), true) });
            Pools[1] = new Object[] { Pools[1][0], WithGuard(Piece("Guard Run", true)) };

            LevelHandler = Make("Level Handler", "LevelHandler");
            LevelGeneration generation = LevelHandler.Add<LevelGeneration>();
            generation.levelPrefabs = new List<LevelPrefabs>();
            foreach (Object[] pool in Pools) generation.levelPrefabs.Add(new LevelPrefabs(pool));
            generation.hackingPiece = Piece("Hacking Piece", false);
            MissileLauncher launcher = LevelHandler.Add<MissileLauncher>();
            launcher.alertTexture = Scenes.Gui(LevelHandler, 0, 0, 1280, 800, "alert");
            launcher.alertTexture.enabled = false;
        }
        finally
        {
            Engine.PrefabMode = false;
        }
    }

    /// <summary>A guard facing the runner, his view cone reaching 8 units toward him.</summary>
    public static GameObject Guard(string name)
    {
        GameObject guard = Scenes.Obj(name, null, "Guard");
        guard.transform.rotation = Quaternion.Euler(0, 270, 0);
        guard.Box(new Vector3(1, 2, 1), true).center = new Vector3(0, 1, 0);
        Scenes.Obj("Guard Model", guard).Add<Animator>();
        GameObject view = Scenes.Obj("Guard View", guard).At(0, 1, 4);
        view.Box(new Vector3(2, 2, 8), true);
        view.Add<MeshRenderer>();
        GuardView cone = view.Add<GuardView>();
        cone.parentObject = guard;
        cone.detectedTexture = new Texture2D("detectedTexture");
        Guard g = guard.Add<Guard>();
        g.guardView = view;
        g.batonKill = new[] { Gesture.Swipe.Up, Gesture.Swipe.Up };
        return guard;
    }

    static GameObject WithGuard(GameObject piece)
    {
        GameObject guard = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Characters/Guard"));
        guard.name = "Guard";
        guard.transform.parent = piece.transform;
        guard.transform.localPosition = new Vector3(10, 0, 0);
        return piece;
    }

    /// <summary>A track piece 63.6213 long: a floor tagged Floor, coins along it, and the clean-up marker.</summary>
    public static GameObject Piece(string name, bool coins)
    {
        GameObject piece = Scenes.Obj(name);
        GameObject floor = Scenes.Obj("Floor", piece, "Floor").At(0, -0.5f, 0);
        floor.Box(new Vector3(63.6213f, 1, 10));
        Scenes.Obj("Destroy Marker", piece).Add<Destroy>();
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
