/*
 * Places a guard a set distance ahead of a fresh run and checks what follows: his cone spotting
 * and killing the runner, a forced death counted only once, a takedown by two upward baton swipes,
 * and a stealth pass while activeCameo is set. Each test reads the guard's fields and the game's
 * statics after simulated waits. It relies on Play.Run to reset statics, prefs and the random seed
 * first.
 */
using UnityEngine;
using Xunit;

/// <summary>Guards (J23), in the host's game scene.</summary>
[Collection("engine")]
public class GuardTests
{
    /// <summary>
    /// Runs inside Play.Run's prefs action, which comes before the statics reset, so the run starts
    /// with tutorial prompts off.
    /// </summary>
    static void NoTutorials() { PlayerPrefs.SetInt("Tutorials", 0); }

    [Fact]
    public void TheConeSpotsTheRunnerAndTheGuardKillsHim()
    {
        Play.Run(() => { NoTutorials(); Play.Equip("Pistol", 1); });
        Guard guard = Play.Ahead("Prefabs/Characters/Guard", 20).GetComponent<Guard>();
        Inputs.Wait(3);
        Assert.Equal(GuardState.Alert, guard.state);
        Assert.True(PlayerController2.dead);
        Assert.Equal(1, Statistics.beatenDown.num);
        Assert.Empty(Play.Errors());
    }

    [Fact]
    public void AGuardDiesOnceAndHisConeIsSilenced()
    {
        Play.Run(() => { NoTutorials(); Play.Equip("Pistol", 1); });
        GameObject guard = Play.Ahead("Prefabs/Characters/Guard", 30);
        int killed = Statistics.guardsKilled.num;
        // Death is set twice, a tenth of a second apart, so the count below shows that a repeated
        // death adds only one kill.
        guard.GetComponent<Guard>().state = GuardState.Death;
        Inputs.Wait(0.1f);
        guard.GetComponent<Guard>().state = GuardState.Death;
        Inputs.Wait(3);
        Assert.Equal(killed + 1, Statistics.guardsKilled.num);
        Assert.True(guard.GetComponent<Guard>().guardView == null);
        Assert.False(PlayerController2.dead);
        Assert.Equal(GuardState.Death, guard.GetComponent<Guard>().state);
    }

    [Fact]
    public void TheBatonTakesAGuardDownWithHisSwipes()
    {
        Play.Run();
        Guard guard = Play.Ahead("Prefabs/Characters/Guard", 12).GetComponent<Guard>();
        Inputs.Wait(1.5f);
        Assert.True(CameraController.guardTakedown);
        Assert.Contains("SWIPE UP TO KILL THE GUARD", Play.Screen());
        // The first upward swipe sets batonKillID to 1, and the second one finishes the guard.
        Inputs.Swipe(640, 600, 640, 200);
        Assert.Equal(1, guard.batonKillID);
        Inputs.Swipe(640, 600, 640, 200);
        Assert.Equal(GuardState.Death, guard.state);
        Assert.Equal(1, Statistics.guardsBeaten.num);
        Assert.False(CameraController.guardTakedown);
        Assert.True(TutorialSystem.CheckTutorial("GuardBaton"));
        Inputs.Wait(1);
        Assert.False(PlayerController2.dead);
    }

    [Fact]
    public void PassingAGuardInTheStealthSuitIsCounted()
    {
        Play.Run(() => { NoTutorials(); Play.Equip("Pistol", 1); });
        Play.Ahead("Prefabs/Characters/Guard", 6);
        PlayerController2.activeCameo = true;
        Inputs.Wait(2);
        Assert.Equal(1, Statistics.guardsStealthed.num);
        Assert.False(PlayerController2.dead);
    }
}
