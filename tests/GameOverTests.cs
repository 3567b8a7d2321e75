/*
 * These tests cover pausing, dying, reviving and the game over screen, using fixed GUI coordinates
 * on the 1280 × 800 screen. Run turns tutorials off and then applies any extra prefs the test
 * passes in. Die places a steaming vent 5 units ahead and waits 2 s for the death. The local Tap
 * waits 0.2 s after each press so the screen it opens is drawn before the next assert. Each test
 * relies on the state the earlier steps in it left behind, so the steps must stay in order.
 */
using UnityEngine;
using Xunit;

/// <summary>Pause, death, revive and game over (J28-J30), tapped where the scripts draw them.</summary>
[Collection("engine")]
public class GameOverTests
{
    static GameObject Run(System.Action prefs = null)
    {
        return Play.Run(() =>
        {
            PlayerPrefs.SetInt("Tutorials", 0);
            if (prefs != null) prefs();
        });
    }

    /// <summary>Runs into a steaming vent and waits for the revive screen.</summary>
    static void Die()
    {
        Play.Ahead("Prefabs/Traps/Steam Vent", 5);
        Inputs.Wait(2);
        Assert.True(PlayerController2.dead);
    }

    static void Tap(float x, float y)
    {
        Inputs.Tap(x, y);
        Inputs.Wait(0.2f);
    }

    [Fact]
    public void PauseStopsTimeAndResumesRestartsOrLeaves()
    {
        GameObject player = Run();
        // 980 + 50 is the same x as the two taps after it. The first tap brings up a hint image,
        // and the next two must clear every hint.
        Tap(980 + 50, 120);
        Assert.Contains("inGameHintTextures[1]", Play.Screen());
        Tap(1030, 120);
        Tap(1030, 120);
        Assert.DoesNotContain("inGameHintTextures", Play.Screen());

        Tap(1237, 42);
        Assert.True(UI.showPauseMenu);
        Assert.Contains("GUITexture 0 0 1280 800 pauseMenu", Play.Screen());
        // A time scale of 0 makes each frame advance time by nothing. So the runner's x must stay
        // the same through the wait of one simulated second.
        Assert.Equal(0f, Time.timeScale);
        float x = player.transform.position.x;
        Inputs.Wait(1);
        Assert.Equal(x, player.transform.position.x);
        // The button at y 290 on the pause menu resumes the run, and the runner then moves forward
        // again.
        Tap(970, 290);
        Assert.False(UI.showPauseMenu);
        Inputs.Wait(0.5f);
        Assert.True(player.transform.position.x > x);

        Tap(1237, 42);
        // The button at y 415 restarts the run. The old runner is destroyed, and a new run begins
        // with under 5 m covered.
        Tap(970, 415);
        Inputs.Wait(0.5f);
        Assert.False(MainMenu3.inMenu);
        Assert.True(player == null);
        Assert.True(UI.distanceRun < 5);
        Assert.NotNull(Play.Drawn("READY!"));

        Tap(1237, 42);
        // The button at y 540 leaves the run for the main menu.
        Tap(970, 540);
        Inputs.Wait(0.5f);
        Assert.True(MainMenu3.inMenu);
        Assert.NotNull(Play.Drawn("TAP ANYWHERE TO PLAY!"));
    }

    [Fact]
    public void ARevivePutsTheRunnerBackImmuneWithAStoredReviveOrCoins()
    {
        GameObject player = Run(() =>
        {
            // One stored revive and 3,000 coins. The first death uses the stored revive, and the
            // second is paid for in coins.
            PlayerPrefs.SetInt("respawn", 1);
            PlayerPrefs.SetInt("Long_Run_TapCoins", 3000);
        });
        Die();
        Assert.Contains("gameOverGTRevive", Play.Screen());
        // The coin count is drawn with a thousands separator.
        Assert.NotNull(Play.Drawn("3,000"));
        float x = player.transform.position.x;
        Tap(646, 350);
        Inputs.Wait(2.5f);
        Assert.False(PlayerController2.dead);
        Assert.True(PlayerController2.immune);
        // After the revive the runner has moved more than 2 units past where it died and is immune
        // for a while.
        Assert.True(player.transform.position.x > x + 2);
        Assert.Equal(0, PlayerPrefs.GetInt("respawn"));
        Inputs.Wait(3.5f);
        Assert.False(PlayerController2.immune);

        Die();
        Tap(646, 350);
        // The second revive is paid in coins: 3,000 drops to 500, so a paid revive costs 2,500
        // here.
        Assert.Equal(500, MainMenu3.TapCoins);
        Inputs.Wait(6);

        // At the third death the 500 coins are too few. The tap leaves the runner dead and the
        // coins unchanged, and only the two revives that worked are counted.
        Die();
        Tap(646, 350);
        Inputs.Wait(2.5f);
        Assert.True(PlayerController2.dead);
        Assert.Equal(500, MainMenu3.TapCoins);
        // Declining the revive leads to the plain game over screen. Adding a newline makes sure
        // the screen's last line is exactly that name.
        Tap(970, 737);
        Assert.Contains("gameOverGT\n", Play.Screen() + "\n");
        Assert.Equal(2, Statistics.revives.num);
    }

    [Fact]
    public void GameOverScoresTheRunSavesStatsAndOffersTheNextOne()
    {
        Run(() =>
        {
            for (int i = 1; i <= 10; i++)
            {
                // The table holds scores 10 down to 1 in places 1 to 10, under the names P1 to
                // P10.
                PlayerPrefs.SetInt("Score" + i, 11 - i);
                PlayerPrefs.SetString("Name" + i, "P" + i);
            }
            Play.Equip("Pistol", 1);
            PlayerPrefs.SetInt("Pistol-GadgetRuns", 1);
        });
        Inputs.Wait(2);
        Die();
        int metres = Mathf.RoundToInt(UI.distanceRun);
        Tap(970, 737);
        Assert.NotNull(Play.Drawn("This Run"));
        Assert.NotNull(Play.Drawn(Mathf.FloorToInt(UI.distanceRun) + "m"));
        // the scores were 10 down to 1, so a run of m metres takes place 12 - m
        int place = 12 - metres;
        // Traced for a 5 m run: place = 7, so Score7 becomes 5. The old entry 7, with score 4 and
        // name P7, moves down to place 8, and Name6 stays P6. The entry at place − 1 also scores
        // 5, so a run that ties a score is placed below it.
        Assert.Equal(metres, PlayerPrefs.GetInt("Score" + place));
        Assert.Equal("P" + (place - 1), PlayerPrefs.GetString("Name" + (place - 1)));
        Assert.Equal("P" + place, PlayerPrefs.GetString("Name" + (place + 1)));
        Assert.Equal(metres - 1, PlayerPrefs.GetInt("Score" + (place + 1)));
        // The saved stats are 37 values separated by slashes.
        Assert.Equal(37, PlayerPrefs.GetString("Stats").Split('/').Length);
        Inputs.Wait(0.2f);
        Tap(970, 289);
        Tap(790, 380);
        // Nine backspaces clear the name field before the new name is typed. Engine.Step then runs
        // the frame that delivers the typed text, as in EditorTests.
        Input.Type(new string('\b', 9) + "ANN");
        Engine.Step();
        Tap(790, 462);
        Input.Type(new string('\b', 10) + "ann@example.com");
        Engine.Step();
        Tap(897, 564);
        // The submission must carry the name, the address and the whole metres of the run, joined
        // by slashes.
        Assert.Contains("ANN/ann@example.com/" + Mathf.FloorToInt(UI.distanceRun), Play.Server.submitted);
        Tap(362, 564);

        Tap(970, 415);
        Inputs.Wait(0.5f);
        Assert.False(MainMenu3.inMenu);
        // The pistol was allowed one run, so after this run it is used up. The first gadget falls
        // back to the baton, its pref is reset to 0 and a message says so.
        Assert.Equal("Baton", MainMenu3.firstGadget.name);
        Assert.Equal(0, PlayerPrefs.GetInt("LongRun_FirstGadget"));
        Assert.Contains("has been used up", Play.Screen());

        int coins = MainMenu3.TapCoins;
        // Sets the coins of the current run directly. Leaving for the menu after the next death
        // must add exactly these 7 to the total.
        UI.collectedCoins = 7;
        Die();
        Tap(970, 737);
        Tap(970, 540);
        Inputs.Wait(0.5f);
        Assert.True(MainMenu3.inMenu);
        Assert.Equal(coins + 7, MainMenu3.TapCoins);

        // the run's 7 coins are the best, saved, uploaded and shown on the statistics screen
        string uploaded = new System.Net.Http.HttpClient().GetStringAsync("http://www.stats-server.example/GetStats.php").Result;
        // Field 34 of the uploaded stats, after the first '|', must hold the 7 coins as the best
        // count.
        Assert.Equal("7", uploaded.Split('|')[1].Split('/')[34]);
        Tap(1200, 50);
        Inputs.Wait(1);
        Tap(1000, 460);
        // The statistics screen lists the total coins collected, followed by the best of 7.
        Assert.Contains("M\n" + Statistics.coinsCollected.num + "\n7\n", Play.Screen());
    }
}
