/*
 * Checks the game rules that run without a scene: statistics saving, mission goals, level file
 * encoding and parsing, and the high-score and challenge text formats. Each test starts from a
 * reset engine, because xUnit builds a new instance of the class per test and the constructor
 * resets it. Tests that share the "engine" collection never run in parallel, so static game state
 * such as Statistics and MissionHandler cannot leak between them mid-test.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The game's rules that need no scene: statistics, missions, level files, parsers.</summary>
[Collection("engine")]
public class RulesTests
{
    public RulesTests() { Play.Fresh(); }

    [Fact]
    public void StatisticsSaveAndLoadKeepEveryField()
    {
        MissionHandler.instance = new GameObject("Main Menu").AddComponent<MissionHandler>();
        Statistics.overallDistance.num = 120;
        Statistics.guardsStealthed.num = 7;
        Statistics.missionsComp.num = 3;
        Statistics.SaveAll();
        // SaveAll writes one "Stats" string of 37 '/'-separated fields. The fields are then zeroed
        // so that the asserts can only pass if LoadAll reads them back.
        Assert.Equal(37, PlayerPrefs.GetString("Stats").Split('/').Length);

        Statistics.overallDistance.num = 0;
        Statistics.guardsStealthed.num = 0;
        Statistics.missionsComp.num = 0;
        Statistics.LoadAll();
        Assert.Equal(120, Statistics.overallDistance.num);
        Assert.Equal(7, Statistics.guardsStealthed.num);
        Assert.Equal(3, Statistics.missionsComp.num);
    }

    [Fact]
    public void AnOldStatisticsSaveIsDiscarded()
    {
        Statistics.jumps.num = 5;
        // A save with 3 fields instead of 37 counts as outdated. LoadAll deletes the key and
        // leaves the values in memory alone, so jumps stays 5.
        PlayerPrefs.SetString("Stats", "1/2/3");
        Statistics.LoadAll();
        Assert.False(PlayerPrefs.HasKey("Stats"));
        Assert.Equal(5, Statistics.jumps.num);
    }

    [Fact]
    public void MissionsCompleteOnReachingTheirGoal()
    {
        Stat jumps = new Stat { num = 4 };
        // The goal is relative to the stat's value at construction. Here it is 4 + 2 = 6, so 5
        // fails and 6 passes.
        Mission single = new Mission("Jump 2 times", 50, 2, jumps, 1);
        jumps.num = 5;
        Assert.False(single.Check());
        jumps.num = 6;
        Assert.True(single.Check());

        Stat coins = new Stat { num = 10 };
        // jumps is 6 here, so the first goal is 6 + 3 = 9. coins stays at 10, which does not break
        // the mission.
        Mission dual = new Mission("Run without coins", 80, 3, jumps, 0, coins, 2);
        jumps.num = 9;
        Assert.True(dual.Check());
    }

    [Fact]
    public void ARunMissionCarriedIntoANewRunKeepsItsLength()
    {
        Statistics.currentRun.num = 100;
        // The mission is built at 100 metres. When it is checked in a new run with 10 metres
        // already run, the end is expected to be rebased to 90, which keeps 80 metres to go.
        Mission run = new Mission("Run 80 metres", 100, 80, Statistics.currentRun, 0);
        UI.distanceRun = 10;
        Statistics.currentRun.num = 10;
        Assert.False(run.Check());
        Assert.Equal(90, run._endNum);
        Statistics.currentRun.num = 90;
        Assert.True(run.Check());
    }

    [Fact]
    public void ABrokenDualMissionIsReplacedAndReported()
    {
        Stat distance = new Stat(), coins = new Stat();
        Mission dual = new Mission("Run without coins", 80, 50, distance, 0, coins, 2);
        MissionHandler.currMiss = dual;
        // Changing the second stat (coins from 0 to 1) breaks the mission. Check returns false,
        // swaps in a new current mission and sets UI.missComp.
        coins.num = 1;
        Assert.False(dual.Check());
        Assert.NotSame(dual, MissionHandler.currMiss);
        Assert.True(UI.missComp);
    }

    [Fact]
    public void LevelFilesRoundTripAndReadUnitysText()
    {
        string text = "Laser:" + new Vector3(1.5f, -2f, 3f) + ":" + Quaternion.Euler(0, 90, 0);
        Assert.Equal(text, Files.Decrypt(Files.Encrypt(text)));
        // The encrypted form must differ from the plain text, so a Decrypt that returns its input
        // unchanged cannot pass.
        Assert.NotEqual(text, Files.Encrypt(text));

        // The random folder and "a" do not exist yet, so WriteFile has to create the missing
        // directories.
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "a", "Levels.lvl");
        Files.WriteFile(path, Files.Encrypt(text));
        Assert.Equal(text, Files.Decrypt(Files.ReadFile(path)));

        Assert.Equal(new Vector3(1.5f, -2f, 3f), Files.getVector3("(1.5, -2.0, 3.0)"));
        Quaternion q = Files.getQuat(Quaternion.Euler(0, 90, 0).ToString());
        // Unity's Quaternion.ToString prints one decimal place, so parsing it back gives 0.7
        // rather than 0.7071.
        Assert.Equal(new[] { 0f, 0.7f, 0f, 0.7f }, new[] { q.x, q.y, q.z, q.w });
    }

    [Fact]
    public void HighScoresAndChallengesAreParsed()
    {
        // Entries are separated by ',' and split into user and score at '.'. The trailing comma
        // must not add a third entry.
        Tap2Connect.HSTextParser("ANNA.300,BOB.120,");
        Assert.Equal(2, Tap2Connect.highScoreData.Count);
        Assert.Equal("ANNA", Tap2Connect.highScoreData[0]._user);
        Assert.Equal(120, Tap2Connect.highScoreData[1]._score);

        // The challenge text is ID/challenger/status/score.
        Tap2Connect.Challenge c = new Tap2Connect.Challenge("7/BOB/1/450");
        Assert.Equal(7, c.ID);
        Assert.Equal("BOB", c.challenger);
        Assert.Equal(1, c.status);
        Assert.Equal(450, c.score);
    }
}
