/*
 * These tests run a level with one gadget and one ability and play it through taps on the screen.
 * Run stores the prefs the run reads at its start: the tutorial flag, the equipped gadget and its
 * slot, the upgrade level and one unlocked ability, picked by index. The tests place guards, traps
 * and cameras a set distance ahead, tap where the camera shows them and wait in simulated seconds.
 * They then check each object's state, whether it was destroyed, and the Statistics counters.
 * Destroyed objects are checked with == null, which Unity's object comparison makes true after
 * destruction.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Gadgets and abilities in a run (J24-J27), used as a player does: taps on screen.</summary>
[Collection("engine")]
public class GadgetTests
{
    /// <summary>A run with the gadget at the upgrade level and the ability equipped, tutorials off unless asked.</summary>
    static GameObject Run(string gadget, int index, int level = 0, int ability = 0, bool tutorials = false)
    {
        return Play.Run(() =>
        {
            PlayerPrefs.SetInt("Tutorials", tutorials ? 1 : 0);
            Play.Equip(gadget, index);
            // The upgrade level is stored one higher than the argument, so level 3 is saved as 4
            // and level 0 as 1.
            PlayerPrefs.SetInt(gadget + "-Gadget", 1 + level);
            // The array's order gives each ability its index: 0 Dash, 1 Clone, 2 Stealth Suit, 3
            // Grav Boots. AbilitiesFireOnATapAndCoolDown goes through them in that order.
            string[] names = { "Dash", "Clone", "Stealth Suit", "Grav Boots" };
            PlayerPrefs.SetInt(names[ability] + "-Ability", 1);
            // The runs count is set to -1 for the unlocked ability.
            PlayerPrefs.SetInt(names[ability] + "-AbilityRuns", -1);
            PlayerPrefs.SetInt("LongRun_Ability", ability);
        });
    }

    /// <summary>Taps the middle of the object's collider where the camera shows it.</summary>
    static void TapOn(GameObject target)
    {
        Vector3 s = Camera.main.WorldToScreenPoint(target.collider.bounds.center);
        // WorldToScreenPoint measures y from the bottom, while taps use GUI y from the top, as the
        // rectangles in EditorTests do. So the value is flipped: a point at screen y 600 on the
        // 800-pixel-high screen is tapped at 200.
        Inputs.Tap(s.x, Screen.height - s.y);
    }

    [Fact]
    public void ThePistolShootsAGuardPowerBoxAndCameraInRange()
    {
        Run("Pistol", 1, 3);
        // A guard 40 units ahead is out of the pistol's range, so tapping it must leave it idle.
        // The guard placed next, 14 ahead, is in range.
        GameObject far = Play.Ahead("Prefabs/Characters/Guard", 40);
        TapOn(far);
        Inputs.Wait(0.5f);
        Assert.Equal(GuardState.Idle, far.GetComponent<Guard>().state);

        Guard guard = Play.Ahead("Prefabs/Characters/Guard", 14).GetComponent<Guard>();
        TapOn(guard.gameObject);
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
        Inputs.Wait(1);
        Assert.Equal(GuardState.Death, guard.state);
        Assert.Equal(1, Statistics.guardsShot.num);
        // After the kill the time scale must be back at the normal 1.
        Assert.Equal(1f, Time.timeScale);

        GameObject box = Play.Ahead("Prefabs/Traps/Laser Trap", 14).transform.Find("Laser Power Box").gameObject;
        TapOn(box);
        Inputs.Wait(1);
        Assert.True(box == null);
        Assert.Equal(1, Statistics.lasersShot.num);

        // the camera is shot by a tap on the icon drawn over it
        GameObject camera = Play.Ahead("Prefabs/Traps/Security Camera", 14);
        // Waits a few frames so the icon is drawn over the camera before its rectangle is read.
        // Last takes the most recent drawing of it.
        Inputs.Wait(0.05f);
        Rect icon = GUI.Drawn.Last(e => e.Text == "Pistol icon").Rect;
        Inputs.Tap(icon.center.x, icon.center.y);
        Inputs.Wait(1);
        Assert.True(camera == null);
        Assert.Equal(1, Statistics.camerasShot.num);
    }

    [Fact]
    public void TheTaserBeamKillsAGuardAfterAThirdOfASecond()
    {
        // with tutorials on, the prompt waits until the guard is on screen and the tap completes it
        GameObject player = Run("Taser", 2, 0, 0, true);
        Guard guard = Play.Ahead("Prefabs/Characters/Guard", 20).GetComponent<Guard>();
        // Polls for up to 60 × 0.05 s = 3 s until the prompt for the guard comes up.
        for (int i = 0; i < 60 && !TutorialSystem.inTutorial; i++) Inputs.Wait(0.05f);
        Assert.Equal("GuardTaser", TutorialSystem.currentTutorial);
        // The tutorial image's left edge must lie within the 1280-pixel screen width, so the
        // prompt is actually on screen.
        Assert.InRange(GUI.Drawn.Last(e => e.Text == "tutorialTextures[1]").Rect.x, 0, 1280);
        TapOn(guard.gameObject);
        Assert.False(TutorialSystem.inTutorial);
        LineRenderer beam = player.transform.Find("Spy/Taser").GetComponent<LineRenderer>();
        Assert.True(beam.enabled);
        // The guard is still alive just after the tap and dead 0.4 s later, which brackets the
        // third of a second the beam needs.
        Assert.NotEqual(GuardState.Death, guard.state);
        Inputs.Wait(0.4f);
        Assert.Equal(GuardState.Death, guard.state);
        Assert.False(beam.enabled);
        Assert.False(PlayerController2.dead);
    }

    [Fact]
    public void TheBotFollowsBeamsInCoinsAndBlastsTaggedObjects()
    {
        GameObject player = Run("Bot", 3);
        // Swaps the level pieces for a test piece, so the run passes through coins for the bot to
        // collect.
        LevelGeneration.lg.levelPrefabs[0].levels = new Object[] { Resources.Load("Prefabs/Levels/Test/Coin Run") };
        Inputs.Wait(0.5f);
        GameObject bot = GameObject.FindWithTag("ComBot");
        Assert.NotNull(bot);
        Inputs.Wait(9);
        // After 9 s the bot must still be within 3 units of the runner along x.
        Assert.True(Mathf.Abs(bot.transform.position.x - player.transform.position.x) < 3);
        Assert.True(Statistics.botCoins.num > 0);

        Guard guard = Play.Ahead("Prefabs/Characters/Guard", 20).GetComponent<Guard>();
        GameObject box = Play.Ahead("Prefabs/Traps/Laser Trap", 25).transform.Find("Laser Power Box").gameObject;
        SecurityCamera camera = Play.Ahead("Prefabs/Traps/Security Camera", 30).GetComponentInChildren<SecurityCamera>();
        // A tap on open screen, not on any target, sets off the bot's blast. The guard, the box
        // and the camera placed 20 to 30 ahead must all be hit by that one tap.
        Inputs.Tap(640, 300);
        Inputs.Wait(0.1f);
        Assert.Equal(GuardState.Death, guard.state);
        Assert.True(box == null);
        Assert.True(camera == null);
        Assert.Equal(1, Statistics.botGuards.num);
        Assert.Equal(1, Statistics.botLasers.num);
        Assert.Equal(1, Statistics.botCameras.num);
        // the blast animates the drone in the scene, not its prefab
        Assert.False(((GameObject)Resources.Load("Prefabs/Gadgets/CompanionBot")).transform.Find("Drone").animation.isPlaying);

        // a coin list that holds only a coin since destroyed is emptied without a fault
        CompanionBot.coins.Clear();
        CompanionBot.coins.Add(new GameObject("Gone").AddComponent<CollectCoin>());
        // Destroys the coin while the list still refers to it. After one more frame the list must
        // be empty, with nothing logged as an error.
        Object.DestroyImmediate(CompanionBot.coins[0].gameObject);
        Inputs.Wait(0.1f);
        Assert.Empty(CompanionBot.coins);
        Assert.Empty(Play.Errors());
    }

    [Fact]
    public void AbilitiesFireOnATapAndCoolDown()
    {
        GameObject player = Run("Pistol", 1, 0, 0);
        PlayerController2 controller = player.GetComponent<PlayerController2>();
        Inputs.Tap(640, 300);
        // Dash raises runSpeed 5 above curRunSpeed. The two are compared to one decimal place.
        Assert.Equal(controller.curRunSpeed + 5, controller.runSpeed, 1);
        Assert.NotNull(Play.Drawn("10s"));
        // Waiting 10.5 s runs past the 10-second countdown shown after the tap, so the ability
        // shows as ready again.
        Inputs.Wait(10.5f);
        Assert.NotNull(Play.Drawn("READY!"));

        // Each Run starts a fresh run, here with ability index 1, so the counters and flags below
        // belong to that run alone.
        Run("Pistol", 1, 0, 1);
        Inputs.Tap(640, 300);
        Assert.Equal(1, Statistics.totalClones.num);
        GameObject clone = GameObject.FindWithTag("CloneCharacter");
        Assert.NotNull(clone);
        Inputs.Wait(5.5f);
        // The clone must be gone after 5.5 s.
        Assert.True(clone == null);

        Run("Pistol", 1, 0, 2);
        Inputs.Tap(640, 300);
        Assert.True(PlayerController2.activeCameo);
        Inputs.Wait(3.5f);
        Assert.False(PlayerController2.activeCameo);

        player = Run("Pistol", 1, 0, 3);
        Inputs.Tap(640, 300);
        Assert.True(PlayerController2.bootsActive);
        Inputs.Wait(2);
        // With the boots on, the runner faces +x to two decimal places and stands above y 4, and
        // roof distance has started to count.
        Assert.Equal(1, player.transform.forward.x, 2);
        Assert.True(player.transform.position.y > 4);
        Assert.True(Statistics.roofDistance.num > 0);
    }
}
