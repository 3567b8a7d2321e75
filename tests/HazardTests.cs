/*
 * Places lasers, vents, blockers, cameras, turrets, coins and missiles a fixed distance ahead of a
 * fresh run. After simulated swipes, taps and waits it checks whether the runner lives or dies and
 * which Statistics counters moved. The local Run helper switches tutorials off and picks touch or
 * button controls through prefs that outlast Play.Load's statics reset. Lasers gives each laser
 * trap a parent of its own and fixes its pattern. Several tests call Run a second time midway,
 * which restarts statics and the random seed, so anything asserted after that belongs to the new
 * run.
 */
using UnityEngine;
using Xunit;

/// <summary>Runs past the hazards (J15-J22), each trap placed on the runner's track by the test.</summary>
[Collection("engine")]
public class HazardTests
{
    /// <summary>A run with touch or button controls and no tutorial prompts.</summary>
    static GameObject Run(bool touch = true)
    {
        return Play.Run(() =>
        {
            PlayerPrefs.SetInt("Tutorials", 0);
            // Controls 1 gives swipe controls and 0 gives the on-screen buttons.
            PlayerPrefs.SetInt("Controls", touch ? 1 : 0);
        });
    }

    /// <summary>A laser trap of the given pattern in a track piece of its own (a trap that keeps
    /// its pattern moves its piece, here by nothing).</summary>
    static LaserTrap Lasers(LaserType type, float ahead)
    {
        GameObject trapRoot = Play.Ahead("Prefabs/Traps/Laser Trap", ahead);
        // The new parent holds nothing else, so whatever the trap does to its piece touches only
        // this empty object.
        trapRoot.transform.parent = new GameObject("Piece").transform;
        LaserTrap trap = trapRoot.GetComponentInChildren<LaserTrap>();
        // overrideRandom stops the trap from choosing its own pattern, so the laserType set next
        // is the one the runner meets.
        trap.overrideRandom = true;
        trap.laserType = type;
        return trap;
    }

    [Fact]
    public void SwipesJumpOverAndSlideUnderTheLasers()
    {
        Run();
        Lasers(LaserType.Jump, 6);
        // An upward swipe from y 600 to 300 jumps, and the reverse swipe below slides.
        Inputs.Swipe(640, 600, 640, 300);
        Inputs.Wait(2);
        Assert.False(PlayerController2.dead);
        Assert.Equal(1, Statistics.jumps.num);
        Assert.Equal(1, Statistics.lasersJumped.num);

        // This gap lets the jump finish before the next trap is placed.
        Inputs.Wait(1);
        Lasers(LaserType.Slide, 5);
        Inputs.Swipe(640, 300, 640, 600);
        Inputs.Wait(2);
        Assert.False(PlayerController2.dead);
        Assert.Equal(1, Statistics.lasersSlid.num);
        Assert.True(Statistics.distanceSlid.num > 0);
    }

    [Fact]
    public void WithoutTouchControlsTheButtonsJumpAndSlide()
    {
        Run(false);
        Assert.NotNull(Play.Drawn("Jump"));
        Lasers(LaserType.Jump, 6);
        // The lower-right and lower-left corners of the 1280 by 800 screen hold the jump and slide
        // buttons.
        Inputs.Tap(1220, 740);
        Inputs.Wait(2);
        Assert.False(PlayerController2.dead);
        Assert.Equal(1, Statistics.lasersJumped.num);

        Inputs.Wait(1);
        Lasers(LaserType.Slide, 5);
        Inputs.Tap(60, 740);
        Inputs.Wait(2);
        Assert.False(PlayerController2.dead);
        Assert.Equal(1, Statistics.lasersSlid.num);
    }

    [Fact]
    public void ACoinIsCollectedAndItsIconFliesToTheCounter()
    {
        Run();
        // With a goal of 5 coins, one collected coin makes the counter read 1/5.
        MissionHandler.currMiss = new Mission("Collect 5 coins", 40, 5, Statistics.coinsCollected, 3);
        Play.Ahead("Prefabs/Environment/TapCoin", 4).transform.position += new Vector3(0, 1, 0);
        Inputs.Wait(0.5f);
        Assert.Contains(GUI.Drawn, e => e.Text == "TapCoin_Icon");
        Inputs.Wait(2);
        Assert.Equal(1, UI.collectedCoins);
        Assert.Equal(1, Statistics.coinsCollected.num);
        Assert.NotNull(Play.Drawn("1/5"));

        // With Coin_Hack set, one more coin takes collectedCoins from 1 to 3, so each coin counts
        // twice.
        PlayerPrefs.SetString("Coin_Hack", "True");
        Play.Ahead("Prefabs/Environment/TapCoin", 4).transform.position += new Vector3(0, 1, 0);
        Inputs.Wait(2);
        Assert.Equal(3, UI.collectedCoins);
    }

    [Fact]
    public void MissionsPayOnCompletionAndFailWhenBroken()
    {
        Run();
        // A one-jump mission completes on the first swipe and pays its 50 coins. The handler then
        // moves on to a different mission.
        MissionHandler.currMiss = new Mission("Jump 1 times", 50, 1, Statistics.jumps, 1);
        Inputs.Swipe(640, 600, 640, 300);
        Inputs.Wait(0.5f);
        Assert.Contains("Mission Completed", Play.Screen());
        Assert.Equal(50, UI.collectedCoins);
        Assert.NotEqual("Jump 1 times", MissionHandler.currMiss._missionTitle);

        Inputs.Wait(1);
        // Statistics.coinsCollected is passed as the second statistic, and collecting the coin
        // placed next is what fails the mission.
        MissionHandler.currMiss = new Mission("Run 200m without collecting coins", 80, 200, Statistics.currentRun, 0, Statistics.coinsCollected, 2);
        Play.Ahead("Prefabs/Environment/TapCoin", 4).transform.position += new Vector3(0, 1, 0);
        Inputs.Wait(3);
        Assert.Contains("Mission Failed", Play.Screen());
    }

    [Fact]
    public void ALiveLaserKillsButNotWhileFlashingAfterAnAlert()
    {
        Run();
        // Nothing dodges here, so the live laser four units ahead fries the runner.
        Lasers(LaserType.Jump, 4);
        Inputs.Wait(2.5f);
        Assert.True(PlayerController2.dead);
        Assert.True(Statistics.fried.num > 0);
        Assert.Contains("gameOverGTRevive", Play.Screen());

        Run();
        // laserOn is off when the trap appears and back on a tenth of a second later. The runner
        // still survives the following second.
        LevelGeneration.laserOn = false;
        Lasers(LaserType.Jump, 5);
        Inputs.Wait(0.1f);
        LevelGeneration.laserOn = true;
        Inputs.Wait(0.9f);
        Assert.False(PlayerController2.dead);
    }

    [Fact]
    public void ACloneThatHitsALaserDiesWithTheTrap()
    {
        Run();
        // The clone starts 3 ahead of the runner, facing along the track, so it meets the slide
        // laser 14 ahead first. Both are destroyed and the runner passes.
        LaserTrap trap = Lasers(LaserType.Slide, 14);
        GameObject clone = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Characters/Clone"), GameObject.Find("Player").transform.position + new Vector3(3, 0, 0), Quaternion.Euler(0, 90, 0));
        // A lifetime of 5 outlasts the one-second wait, so the clone's removal comes from the
        // trap.
        clone.GetComponent<CloneHandler>().lifeTime = 5;
        Inputs.Wait(1);
        Assert.True(clone == null);
        Assert.True(trap == null);
        Assert.False(PlayerController2.dead);
    }

    [Fact]
    public void TheSensorWakesBlockersThatCloseTheLaneAndKill()
    {
        Run();
        GameObject blocker = Play.Ahead("Prefabs/Traps/Blocker", 16);
        Blocker one = blocker.transform.Find("Blocker 1").GetComponent<Blocker>();
        // The blocker starts disabled and is enabled once the runner reaches the sensor.
        Assert.False(one.enabled);
        Inputs.Wait(1.2f);
        Assert.True(one.enabled);
        Inputs.Wait(1.5f);
        Assert.True(PlayerController2.dead);
        Assert.True(Statistics.splatted.num > 0);
    }

    [Fact]
    public void SteamKillsWhileOnAndNotWhileOff()
    {
        Run();
        SteamGas vent = Play.Ahead("Prefabs/Traps/Steam Vent", 6).GetComponentInChildren<SteamGas>();
        // Switched off with a five-second off time, longer than the wait, so this vent stays
        // harmless. The second vent keeps its own timing and kills.
        vent.on = false;
        vent.timeOff = 5;
        Inputs.Wait(1.5f);
        Assert.False(PlayerController2.dead);
        Play.Ahead("Prefabs/Traps/Steam Vent", 6);
        Inputs.Wait(1.5f);
        Assert.True(PlayerController2.dead);

        // the first pipe is harmless in its turn's first second, the second silent in the first's turn
        Run();
        Play.Ahead("Prefabs/Traps/Two Pipe Steam", 8);
        Inputs.Wait(2);
        Assert.False(PlayerController2.dead);
        SteamGasTwoPipe pipes = Play.Ahead("Prefabs/Traps/Two Pipe Steam", 8).GetComponent<SteamGasTwoPipe>();
        // Raising timeOn to 3 makes this pair kill where the first pair, left at its own timing,
        // did not.
        pipes.timeOn = 3;
        Inputs.Wait(2);
        Assert.True(PlayerController2.dead);
    }

    [Fact]
    public void TheCameraRaisesTheAlertAndItsMissilesKill()
    {
        Run();
        Play.Ahead("Prefabs/Traps/Security Camera", 12);
        Inputs.Wait(0.3f);
        // A downward swipe soon after the first camera appears keeps the runner clear of it, so no
        // alert is raised.
        Inputs.Swipe(640, 300, 640, 500);
        Inputs.Wait(1.5f);
        Assert.False(MissileLauncher.alert);
        Play.Ahead("Prefabs/Traps/Security Camera", 12);
        Inputs.Wait(1.5f);
        Assert.True(MissileLauncher.alert);
        Assert.Contains("GUITexture 0 0 1280 800 alert", Play.Screen());
        Assert.False(LevelGeneration.laserOn);
        Assert.False(LevelGeneration.blockerOn);
        Assert.False(LevelGeneration.steamOn);
        Inputs.Wait(0.1f);
        // The warning appears a step after the alert overlay.
        Assert.Contains("warning", Play.Screen());

        // with these random numbers the one missile flies past
        for (int i = 0; i < 60 && MissileLauncher.alert; i++) Inputs.Wait(0.5f);
        // The loop above waits up to 30 seconds in half-second steps for the alert to end. After
        // that, all three hazard flags are on again and the overlay is gone.
        Assert.False(PlayerController2.dead);
        Assert.True(LevelGeneration.laserOn && LevelGeneration.blockerOn && LevelGeneration.steamOn);
        Assert.DoesNotContain("GUITexture 0 0 1280 800 alert", Play.Screen());
    }

    [Fact]
    public void AMissileThatReachesTheRunnerKillsHim()
    {
        Run();
        GameObject player = GameObject.Find("Player");
        // The missile starts 20 ahead and one unit up, turned back along the track.
        Object.Instantiate(Resources.Load("Prefabs/Traps/Missile"), player.transform.position + new Vector3(20, 1, 0), Quaternion.Euler(0, 270, 0));
        Inputs.Wait(2);
        Assert.True(PlayerController2.dead);
        Assert.Equal(1, Statistics.blownUp.num);
    }

    [Fact]
    public void TheTurretFiresAndItsBulletLoadsTheFailureLevel()
    {
        Run();
        // a turret far ahead lives through another's detection, which its own timer does not end
        Play.Ahead("Prefabs/Traps/Turret", 300);
        Inputs.Wait(0.1f);
        // detectedPlayer is a static shared by every turret, so setting it by hand acts as a
        // detection by any of them.
        Turret.detectedPlayer = true;
        Inputs.Wait(5.5f);
        Play.Ahead("Prefabs/Traps/Turret", 16);
        Inputs.Wait(1.5f);
        Assert.True(Turret.detectedPlayer);
        Inputs.Wait(1);
        // The bullet's hit loads the Failure scene instead of drawing an in-game screen.
        Assert.Equal(Scenes.Failure, Application.loadedLevel);
    }
}
