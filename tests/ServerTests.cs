/*
 * Sends the game's own server calls and checks the state they leave behind: the version check, the
 * stats tracker, accounts, friends, challenges, high scores, coins and server-stored prefs.
 * Play.Server holds the server state, so a test can set the reported version or mark the server
 * down. Most calls are asynchronous, so every call is followed by a short Inputs.Wait before its
 * results are read. Menu loads the game scene first, which the calls need in order to run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The scripts' own calls to the game's servers, against the stand-in.</summary>
[Collection("engine")]
public class ServerTests
{
    static void Menu()
    {
        Play.Load(Scenes.Game);
        Inputs.Wait(0.2f);
    }

    [Theory]
    [InlineData("1.0", false, "You have the latest version")]
    [InlineData("2.5", false, "There is an Update Available")]
    [InlineData("<html>Service Unavailable</html>", false, "There Is a Problem Connecting")]
    [InlineData("1.0", true, "Checking if this version is the latest")]
    public void TheMenuChecksTheVersionOnStart(string current, bool down, string shown)
    {
        Play.Fresh();
        Play.Server.currentVersion = current;
        Play.Server.down = down;
        Engine.LoadScene(Scenes.Game);
        Inputs.Wait(1);
        Assert.Contains(shown, Play.Screen());
    }

    [Fact]
    public void TheTrackerTotalsAllPlayersAndRanksThem()
    {
        Play.Fresh();
        // Each player's record is 37 zero fields. Field 0 and field 33 are then set per player.
        string zeros = string.Join("/", Enumerable.Repeat("0", 37));
        Play.Server.Clear();
        foreach (string[] p in new[] { new[] { "A", "1", "300" }, new[] { "B", "3", "900" } })
        {
            string[] s = zeros.Split('/');
            s[0] = p[1];
            s[33] = p[2];
            TapStat(p[0], string.Join("/", s));
        }
        Engine.LoadScene(Scenes.Tracker);
        Inputs.Wait(0.2f);
        Assert.Equal(2, TrackerDisplay.uniques);
        // Field 0 is summed across players (1 + 3 = 4), while field 33 holds the larger value,
        // 900, not the sum of 1200.
        Assert.Equal("4", TrackerDisplay.allStats[0]);
        Assert.Equal("900", TrackerDisplay.allStats[33]);
        // B has the larger values in both fields and is ranked first, both on the tracker and in
        // the menu's top 10.
        Assert.Equal(new[] { "B", "A" }, TrackerDisplay.players.Select(p => p.name));
        Assert.Equal(new[] { "B", "A" }, MainMenu3.top10.Select(p => p.name));
    }

    /// <summary>
    /// TapStat posts a stats record directly and blocks on .Wait(), so the record exists before the
    /// tracker scene loads.
    /// </summary>
    static void TapStat(string device, string stats)
    {
        using (System.Net.Http.HttpClient c = new System.Net.Http.HttpClient())
            c.PostAsync("http://www.stats-server.example/AddStat.php", new System.Net.Http.FormUrlEncodedContent(new[] {
                new System.Collections.Generic.KeyValuePair<string, string>("name", device),
                new System.Collections.Generic.KeyValuePair<string, string>("devID", device),
                new System.Collections.Generic.KeyValuePair<string, string>("stats", stats) })).Wait();
    }

    [Fact]
    public void AccountsAreCreatedAndLoggedInWithTheirCoins()
    {
        Menu();
        Tap2Connect.CreateUser("ANN", "secret", "Female");
        Inputs.Wait(0.1f);
        Assert.Equal("Creating User Successful", Tap2Connect.connectionStatus);
        // Creating the same name a second time is refused with "User Taken".
        Tap2Connect.CreateUser("ANN", "other", "Male");
        Inputs.Wait(0.1f);
        Assert.Equal("User Taken", Tap2Connect.connectionStatus);

        Tap2Connect.LoginUser("ANN", "wrong");
        Inputs.Wait(0.1f);
        Assert.Equal("Login Failed", Tap2Connect.connectionStatus);

        Tap2Connect.LoggedUser = "ANN";
        MainMenu3.TapCoins = 1234;
        // The coins are stored for ANN here and reset below, so the 1234 asserted at the end can
        // only come from the server.
        Tap2Connect.SetTapCoins();
        Inputs.Wait(0.1f);
        // a returning player who accepted Tap2Connect is logged in as the menu starts
        MainMenu3.TapCoins = 0;
        Tap2Connect.LoggedUser = "";
        PlayerPrefs.SetString("Tap_2_Connect_Accept", "True");
        PlayerPrefs.SetString("Tap_2_Connect_Confirm", "True");
        PlayerPrefs.SetString("Tap_2_Connect_User", "ANN");
        PlayerPrefs.SetString("Tap_2_Connect_Pass", "secret");
        Engine.LoadScene(Scenes.Game);
        Inputs.Wait(0.3f);
        Assert.Empty(Play.Errors());
        Assert.Equal("ANN", Tap2Connect.LoggedUser);
        // Logging in restores the gender given at creation into the prefs.
        Assert.Equal("Female", PlayerPrefs.GetString("Tap_2_Connect_Gender"));
        Assert.Equal(1234, MainMenu3.TapCoins);
    }

    [Fact]
    public void FriendsAreAddedRemovedBlockedAndFound()
    {
        Menu();
        foreach (string u in new[] { "ANN", "BOB", "CAT" }) Tap2Connect.CreateUser(u, "pw", "Female");
        Inputs.Wait(0.1f);
        // The friend calls act as the user named in the "Tap_2_Connect_User" pref, so the pref is
        // switched to choose who acts.
        PlayerPrefs.SetString("Tap_2_Connect_User", "BOB");
        Tap2Connect.AddFriend("ANN");
        Inputs.Wait(0.2f);
        PlayerPrefs.SetString("Tap_2_Connect_User", "ANN");
        Tap2Connect.GetFriends();
        Inputs.Wait(0.1f);
        Assert.Contains("BOB", Tap2Connect.allFriends);
        // A one-sided add shows status 1, and adding back makes it 2.
        Assert.Equal(1, Tap2Connect.allFriends2.Single(f => f.GetUser() == "BOB").GetStatus());

        Tap2Connect.AddFriend("BOB");
        Tap2Connect.BlockUser("CAT");
        Inputs.Wait(0.3f);
        Assert.Equal(2, Tap2Connect.allFriends2.Single(f => f.GetUser() == "BOB").GetStatus());
        // A blocked user still appears in allFriends.
        Assert.Contains("CAT", Tap2Connect.allFriends);

        Tap2Connect.RemoveFriend("BOB");
        Inputs.Wait(0.3f);
        Assert.Equal(1, Tap2Connect.allFriends2.Single(f => f.GetUser() == "BOB").GetStatus());

        Tap2Connect.SearchUsers("b");
        Inputs.Wait(0.1f);
        // Searching "b" finds BOB, so the match ignores case.
        Assert.Equal(new[] { "BOB" }, Tap2Connect.friendsSearch);
    }

    [Fact]
    public void ChallengesAreAddedFoundEditedAndDeleted()
    {
        Menu();
        // The challenger is taken from LoggedUser (ANN), not from the pref user.
        Tap2Connect.LoggedUser = "ANN";
        PlayerPrefs.SetString("Tap_2_Connect_User", "BOB");
        Tap2Connect.AddChallenge("BOB", "Long Run", 450, 0);
        Inputs.Wait(0.1f);
        Tap2Connect.FindChallenges("Long Run");
        Inputs.Wait(0.1f);
        Tap2Connect.Challenge c = Assert.Single(Tap2Connect.challengeList);
        Assert.Equal("ANN", c.challenger);
        Assert.Equal(450, c.score);

        Tap2Connect.EditChallenge(c.ID, 2);
        Inputs.Wait(0.1f);
        Tap2Connect.FindChallenges("Long Run");
        Inputs.Wait(0.1f);
        Assert.Equal(2, Tap2Connect.challengeList[0].status);

        Tap2Connect.DeleteChallenge(Tap2Connect.challengeList[0]);
        Inputs.Wait(0.1f);
        Tap2Connect.FindChallenges("Long Run");
        Inputs.Wait(0.1f);
        Assert.Empty(Tap2Connect.challengeList);
    }

    [Fact]
    public void HighScoresAndCoinsAreStoredAndFetched()
    {
        Menu();
        Tap2Connect.SetHighScore("ANN", 300);
        Tap2Connect.SetHighScore("BOB", 900);
        Inputs.Wait(0.1f);
        // The fetched scores come back highest first.
        Tap2Connect.GetHighScore(1);
        Inputs.Wait(0.1f);
        Assert.Equal(new[] { "BOB", "ANN" }, Tap2Connect.highScoreData.Select(h => h._user));
        Assert.Equal(900, Tap2Connect.highScoreData[0]._score);

        Tap2Connect.LoggedUser = "ANN";
        MainMenu3.TapCoins = 77;
        Tap2Connect.SetTapCoins();
        Inputs.Wait(0.1f);
        MainMenu3.TapCoins = 0;
        Tap2Connect.GetTapCoins();
        Inputs.Wait(0.1f);
        Assert.Equal(77, MainMenu3.TapCoins);
        // Fetching coins also stores them locally under "Long_Run_TapCoins".
        Assert.Equal(77, PlayerPrefs.GetInt("Long_Run_TapCoins"));
    }

    [Fact]
    public void ServerPrefsComeBackIntoLocalPrefs()
    {
        Menu();
        TapPrefs.SetInt("runs", 12);
        TapPrefs.SetFloat("volume", 0.5f);
        TapPrefs.SetString("name", "ANN");
        Inputs.Wait(0.1f);
        // fetched twice: the second fetch fails and leaves the local prefs as they were
        for (int fetch = 0; fetch < 2; fetch++)
        {
            // On the second pass the server is down, and the local prefs must keep the values from
            // the first fetch.
            Play.Server.down = fetch == 1;
            TapPrefs.GetInt("runs", "localRuns");
            TapPrefs.GetFloat("volume", "localVolume");
            TapPrefs.GetString("name", "localName");
            Inputs.Wait(0.1f);
            Assert.Equal(12, PlayerPrefs.GetInt("localRuns"));
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("localVolume"));
            Assert.Equal("ANN", PlayerPrefs.GetString("localName"));
        }
        Assert.Empty(Play.Errors());
    }
}
