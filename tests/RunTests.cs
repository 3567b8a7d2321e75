using UnityEngine;
using Xunit;

/// <summary>Runs, from the host's game scene after tap to play.</summary>
[Collection("engine")]
public class RunTests
{
    [Fact]
    public void RunningRaisesTheDistanceAndSpawnsPiecesAhead()
    {
        Play.Load(Scenes.Game);
        Inputs.Wait(0.5f);
        Inputs.Tap(640, 300);
        GameObject player = GameObject.Find("Player");
        float start = player.transform.position.x;
        Inputs.Wait(8);
        Assert.True(player.transform.position.x > start + 30);
        Assert.True(UI.distanceRun > 15);
        Assert.NotNull(Play.Drawn(Mathf.FloorToInt(UI.distanceRun) + "m"));
        Assert.True(LevelGeneration.currentLevelPiece.transform.position.x > player.transform.position.x);
        Assert.True(Camera.main.transform.position.x > start + 20);
        Assert.Empty(Play.Errors());
    }
}
