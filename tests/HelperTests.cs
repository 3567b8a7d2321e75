/*
 * Adds small scene scripts to bare objects placed relative to the runner and checks what they do
 * to the scene. Most tests use Play.CoinRun, so no level hazard gets in the way. Place finds the
 * Player, creates the object at the given x offset and height, and returns the added component;
 * the test sets its fields before waiting. Removal is checked by comparing with null, which for
 * engine objects also holds once they are destroyed.
 */
using UnityEngine;
using Xunit;

/// <summary>The scene helpers (J35), placed beside the runner by each test, grouped by what they share.</summary>
[Collection("engine")]
public class HelperTests
{
    static T Place<T>(string name, float ahead, float y = 0) where T : Component
    {
        // z comes from the runner and y is given, so ahead moves the object only along x, and a
        // negative value puts it behind.
        Vector3 at = GameObject.Find("Player").transform.position;
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(at.x + ahead, y, at.z);
        return go.AddComponent<T>();
    }

    [Fact]
    public void CleanUpHelpersRemoveWhatThePlayerLeavesBehind()
    {
        GameObject player = Play.CoinRun();
        // Placed 60 behind the runner, where the cleanup helpers remove it within the second's
        // wait.
        HideObject hidden = Place<HideObject>("Hidden", -60);
        GameObject piece = new GameObject("Old Piece");
        // The Destroy marker sits under its own piece, and the piece is removed along with it.
        Place<Destroy>("Destroy Marker", -60).transform.parent = piece.transform;
        GadgetPickup pickup = Place<GadgetPickup>("Pickup", 3);
        // Collecting the pickup spawns this particle, which is found below by its clone name.
        pickup.collectParticle = (GameObject)Resources.Load("Particles/Death Particle");
        ClickIcon icon = Place<ClickIcon>("Click Icon", 0);
        // At half alpha the icon survives, and once its color is clear it is gone within 0.1 s.
        icon.gameObject.AddComponent<GUITexture>().color = new Color(1, 1, 1, 0.5f);
        Inputs.Wait(1);
        Assert.True(hidden == null);
        Assert.True(piece == null);
        Assert.True(pickup == null);
        Assert.NotNull(GameObject.Find("Death Particle(Clone)"));
        Assert.False(icon == null);
        icon.guiTexture.color = Color.clear;
        Inputs.Wait(0.1f);
        Assert.True(icon == null);

        WallDelete wall = Place<WallDelete>("Wall Delete", 30);
        // A trigger collider with a kinematic rigidbody lets WallDelete get trigger events from
        // the planes placed at the same spot. Only the plane named WallPlaneStart is removed with
        // it.
        wall.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        wall.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        GameObject start = Place<BoxCollider>("WallPlaneStart", 30).gameObject;
        GameObject other = Place<BoxCollider>("WallPlane", 30).gameObject;
        Inputs.Wait(0.1f);
        Assert.True(wall == null);
        Assert.True(start == null);
        Assert.False(other == null);
    }

    [Fact]
    public void ScreenHelpersFollowThePlayerAndShowWhatIsInReach()
    {
        // the reveal ends in the menu too, where nothing else lifts the time scale it froze
        Play.Load(Scenes.Game);
        GameObject player = GameObject.Find("Player");
        // Load disables the player and drives _SliceAmount on its eight parts from 1 down to 0. It
        // then re-enables the player, leaves the time scale at 1 and destroys itself.
        Load load = Place<Load>("Load", 0);
        GameObject[] parts = new GameObject[8];
        for (int i = 0; i < 8; i++) { parts[i] = new GameObject("Part " + i); parts[i].AddComponent<MeshRenderer>(); }
        load.part1a = parts[0]; load.part1b = parts[1]; load.part1c = parts[2]; load.part1d = parts[3];
        load.part2a = parts[4]; load.part2b = parts[5]; load.part2c = parts[6]; load.part2d = parts[7];
        load.warp = Color.red;
        Inputs.Wait(0.05f);
        Assert.False(player.GetComponent<PlayerController2>().enabled);
        // The value is compared rounded to one decimal place.
        Assert.Equal(1, parts[0].renderer.material.GetFloat("_SliceAmount"), 1);
        Inputs.Wait(3);
        Assert.True(player.GetComponent<PlayerController2>().enabled);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, parts[0].renderer.material.GetFloat("_SliceAmount"));
        Assert.Equal(0, parts[4].renderer.material.GetFloat("_SliceAmount"));
        Assert.True(load == null);

        player = Play.CoinRun();
        Transform shadow = GameObject.Find("Shadow").transform;
        Inputs.Wait(0.5f);
        Assert.Equal(player.transform.position.x, shadow.position.x, 1);
        // The shadow follows the runner's x and stays at a height of about 0.2.
        Assert.Equal(0.2f, shadow.position.y, 1);

        GameObject guard = Play.Ahead("Prefabs/Characters/Guard", 10);
        guard.AddComponent<ScreenPos>();
        // Equipping gadgets[1] is what makes ScreenPos draw the Pistol icon over the guard.
        GadgetHandler.currentGadget = GadgetHandler.firstGadget = GameObject.Find("Main Menu").GetComponent<MainMenu3>().gadgets[1];
        Inputs.Wait(0.1f);
        Assert.Contains("Pistol icon", Play.Screen());

        RoomScanner scanner = Place<RoomScanner>("Room Scanner", 0, 8);
        scanner.gameObject.AddComponent<MeshRenderer>();
        // After a detection the material shows the second texture, so the test checks that name.
        scanner.textures = new[] { new Texture2D("clear"), new Texture2D("detected") };
        Inputs.Wait(0.1f);
        Assert.Equal(8, scanner.transform.position.y, 1);
        // The S key starts a scan. Within 1.7 s the scanner detects and moves over the runner's x
        // while keeping its height of 8.
        Input.Key(KeyCode.S);
        Inputs.Wait(1.7f);
        Assert.True(RoomScanner.detected);
        Assert.Equal("detected", scanner.renderer.material.mainTexture.name);
        Assert.Equal(player.transform.position.x, scanner.transform.position.x, 1);
    }

    [Fact]
    public void CameraAndMotionHelpers()
    {
        GameObject player = Play.CoinRun();
        CameraTrigger trigger = Place<CameraTrigger>("Camera Trigger", 4, 1);
        trigger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        // The trigger 4 ahead and 1 up switches the camera to the lower platform, where the camera
        // sits below y 0.
        trigger.CameraChange = true;
        Inputs.Wait(2);
        Assert.True(CameraController.onLowerPlatform);
        Assert.True(Camera.main.transform.position.y < 0);
        // The origin set here gives the shake a point to return to, and the shake ends on its own
        // within 0.6 s.
        CameraController.originPosition = Camera.main.transform.position;
        CameraController.shake = true;
        Inputs.Wait(0.6f);
        Assert.False(CameraController.shake);

        SetRenderQueue queue = Place<MeshRenderer>("Queued", 0).gameObject.AddComponent<SetRenderQueue>();
        // The queue is already 5001 without a wait, so it is set as the component is added.
        Assert.Equal(5001, queue.renderer.material.renderQueue);

        CloneHandler clone = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/Characters/Clone"), player.transform.position, Quaternion.Euler(0, 90, 0))).GetComponent<CloneHandler>();
        clone.lifeTime = 1;
        float x = clone.transform.position.x;
        Inputs.Wait(0.5f);
        // 7.5 units in 0.5 s means the clone moves 15 units per second along x, compared to zero
        // decimals.
        Assert.Equal(x + 7.5f, clone.transform.position.x, 0);
        Inputs.Wait(0.7f);
        Assert.True(clone == null);

        MovingLaser mover = Play.Ahead("Prefabs/Traps/Moving Laser", 40).GetComponentInChildren<MovingLaser>();
        float start = mover.transform.position.x;
        // a turned platform keeps to its own axis and meets its triggers too
        MovingLaser turned = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/Traps/Moving Laser"), player.transform.position + new Vector3(40, 0, 30), Quaternion.Euler(0, 90, 0))).GetComponentInChildren<MovingLaser>();
        Inputs.Wait(2.5f);
        Assert.True(mover.BackandForward);
        // After 2.5 s the platform has turned back and is still within 6.5 units of its start.
        Assert.True(mover.transform.position.x > start - 6.5f);
        Assert.True(turned.BackandForward);

        SoundSystem sound = Place<SoundSystem>("Sound", 0);
        Inputs.Wait(0.1f);
        // Creating SoundSystem on a bare object must raise no script exception in its first
        // frames.
        Assert.Empty(Play.Errors());
    }
}
