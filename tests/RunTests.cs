/*
 * Drives real runs in the game scene and checks what running produces: distance, camera follow,
 * HUD text, and level pieces spawned ahead and removed behind. Each test starts a run through
 * Play.Run or Play.CoinRun and then lets time pass with Inputs.Wait. Some tests write
 * LevelGeneration fields or prefs mid-run to force a case, such as a level ending early or test
 * mode.
 */
using UnityEngine;
using Xunit;

/// <summary>Runs, from the host's game scene after tap to play (J14).</summary>
[Collection("engine")]
public class RunTests
{
    [Fact]
    public void RunningRaisesTheDistanceAndSpawnsPiecesAhead()
    {
        GameObject player = Play.Run();
        float start = player.transform.position.x;
        Inputs.Wait(11);
        // After 11 seconds the player is expected to have moved more than 30 units while the
        // distance shows more than 15, so the two use different scales.
        Assert.True(player.transform.position.x > start + 30);
        Assert.True(UI.distanceRun > 15);
        Assert.NotNull(Play.Drawn(Mathf.FloorToInt(UI.distanceRun) + "m"));
        Assert.True(Camera.main.transform.position.x > start + 20);
        Assert.Contains("GUITexture 0 10 1280 110 UIElements", Play.Screen());
        LevelGeneration generation = LevelGeneration.lg;
        // Consecutive pieces are spaced by this fixed length, compared to 3 decimal places.
        Assert.Equal(63.6213f, LevelGeneration.currentLevelPiece.transform.position.x - generation.previousLevelPiece.transform.position.x, 3);
        Assert.True(LevelGeneration.currentLevelPiece.transform.position.x > player.transform.position.x);
        Assert.Empty(Play.Errors());
    }

    [Fact]
    public void PiecesLeftBehindAreRemoved()
    {
        GameObject player = Play.CoinRun();
        GameObject basic = GameObject.Find("Basic");
        float end = basic.transform.position.x + 65;
        while (player.transform.position.x < end) Inputs.Wait(0.25f);
        // This uses == rather than Assert.Null because Unity's overloaded == reports a destroyed
        // object as null, while the reference itself is still set.
        Assert.True(basic == null);
        Assert.True(LevelGeneration.lg.previousLevelPiece != null);
    }

    [Fact]
    public void PastTwoHundredMetresTheSpeedRamps()
    {
        GameObject player = Play.Run(() => PlayerPrefs.SetInt("Tutorials", 0));
        PlayerController2 controller = player.GetComponent<PlayerController2>();
        float speed = controller.curRunSpeed;
        // Jumping 404 units ahead pushes the distance past 200 within one second, which must raise
        // curRunSpeed by more than 0.5.
        player.transform.position += new Vector3(404, 0, 0);
        Inputs.Wait(1);
        Assert.True(UI.distanceRun > 200);
        Assert.True(controller.curRunSpeed > speed + 0.5f);
    }

    [Fact]
    public void AHackingPieceComesAtALevelsEnd()
    {
        Play.Run();
        // With level 1 ending at 40, the piece generated within 4 seconds has to be the hacking
        // piece.
        LevelGeneration.lg.level1End = 40;
        Inputs.Wait(4);
        Assert.StartsWith("Hacking Piece", LevelGeneration.currentLevelPiece.name);

        // past the last level's end the pieces are the pool's again between hacking pieces
        Play.Run();
        LevelGeneration g = LevelGeneration.lg;
        // With every end at 1, the generator passes through all nine levels to level 10.
        g.level1End = g.level2End = g.level3End = g.level4End = g.level5End = g.level6End = g.level7End = g.level8End = g.level9End = 1;
        Inputs.Wait(4);
        Assert.Equal(10, g.level);
        Assert.DoesNotContain("Hacking Piece", LevelGeneration.currentLevelPiece.name);
    }

    [Fact]
    public void InTestModeThePiecesComeFromTheTestFolder()
    {
        Play.Fresh();
        LevelGeneration.testMode = true;
        Engine.LoadScene(Scenes.Tutorial);
        Inputs.Wait(4);
        // Unity appends "(Clone)" to instantiated objects, so the suffix is stripped before the
        // name is matched against the test pieces.
        Assert.Contains(LevelGeneration.currentLevelPiece.name.Replace("(Clone)", ""), new[] { "Coin Run", "Power Box Run", "Blocker Run", "Steam Run", "Guard Run", "Camera Run", "Two Pipe Run", "Turret Run", "Moving Laser Run" });
    }
}
