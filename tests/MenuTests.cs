/*
 * Drives the main menu and its stores by tapping the screen where the menu draws its buttons, then
 * reads prefs, MainMenu3 statics and the drawn elements. MenuTests loads the game as a first
 * launch, so the defaults the game writes can be checked. StoreTests' Menu loads it as a later
 * launch with a coin balance and any extra prefs, then opens the tab bar. Tap waits 0.2 s for the
 * menu to react, while Press holds the pointer down for exactly one engine step and is used for
 * the volume settings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main menu, from the host's game scene.</summary>
[Collection("engine")]
public class MenuTests
{
    [Fact]
    public void FirstLaunchSetsUpThePrefsAndShowsTheMenu()
    {
        Play.Load(Scenes.Game);
        Inputs.Wait(0.5f);
        // The first launch writes its defaults: no coins, the Baton owned with -1 runs, Dash owned
        // and outfit 3.
        Assert.Equal(0, PlayerPrefs.GetInt("Long_Run_TapCoins"));
        Assert.Equal(-1, PlayerPrefs.GetInt("Baton-GadgetRuns"));
        Assert.Equal(1, PlayerPrefs.GetInt("Dash-Ability"));
        Assert.Equal(3, PlayerPrefs.GetInt("LongRun_Outfit"));
        Assert.NotNull(Play.Drawn("TAP ANYWHERE TO PLAY!"));

        // A tap at the top right opens the tab bar. Tapping the centre of menuItems[1] then
        // switches to menuItems[0].
        Inputs.Tap(1200, 50);
        Inputs.Wait(1);
        Assert.Contains("menuItems[1]", Play.Screen());
        GUI.Element tab = Play.Drawn("menuItems[1]");
        Inputs.Tap(tab.Rect.center.x, tab.Rect.center.y);
        Inputs.Wait(1);
        Assert.Contains("menuItems[0]", Play.Screen());
    }

    [Fact]
    public void ATapInThePlayAreaStartsARunWithTheEquippedGadget()
    {
        Play.Load(Scenes.Game);
        Inputs.Wait(0.5f);
        // A tap in the middle of the screen starts a run with the default Baton and Dash equipped
        // and the HUD shown.
        Inputs.Tap(640, 300);
        Inputs.Wait(0.5f);
        Assert.False(MainMenu3.inMenu);
        Assert.Equal("Baton", GadgetHandler.currentGadget.name);
        Assert.Equal("Dash", MainMenu3.ability.name);
        Assert.NotNull(Play.Drawn("READY!"));
        Assert.True(GameObject.Find("Main Menu").GetComponent<UI>().HUD.enabled);
    }
}

/// <summary>The menu's screens and stores (J3-J11, J13), tapped where the menu draws them.</summary>
[Collection("engine")]
public class StoreTests
{
    /// <summary>The game launched before, with these coins, and the tab bar opened.</summary>
    static MainMenu3 Menu(int coins, System.Action prefs = null)
    {
        // Play.Load runs this after a first launch, so the coins and prefs set here replace the
        // first-launch defaults.
        Play.Load(Scenes.Game, () =>
        {
            PlayerPrefs.SetInt("Long_Run_TapCoins", coins);
            if (prefs != null) prefs();
        });
        Inputs.Wait(0.2f);
        Inputs.Tap(1200, 50);
        Inputs.Wait(1);
        return GameObject.Find("Main Menu").GetComponent<MainMenu3>();
    }

    static void Tap(float x, float y)
    {
        Inputs.Tap(x, y);
        Inputs.Wait(0.2f);
    }

    static void Press(float x, float y)
    {
        // Down for one engine step and then up, so the menu sees the pointer at this spot for a
        // single frame.
        Input.SetPointer(x, y);
        Input.Press(0);
        Engine.Step();
        Input.Release(0);
        Inputs.Wait(0.1f);
    }

    [Fact]
    public void SettingsChangeTheVolumesControlsTutorialsAndTracking()
    {
        Menu(0);
        Tap(1120, 740);
        Assert.NotNull(Play.Drawn("SETTINGS"));
        // These two presses set music to 0.5 and effects to 0.25. The values apply at once to Menu
        // Music and to every audio source whose name does not end in Music.
        Press(800, 240);
        Press(675, 340);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Music Volume"), 2);
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("Effects Volume"), 2);
        Assert.Equal(0.5f, GameObject.Find("Menu Music").audio.volume, 2);
        foreach (AudioSource source in Object.FindObjectsOfType(typeof(AudioSource)))
            if (!source.gameObject.name.EndsWith("Music")) Assert.Equal(0.25f, source.volume, 2);

        // The right-hand option of the controls row picks buttons (Controls 0), and the left-hand
        // one picks touch.
        Tap(930, 435);
        Assert.Equal(0, PlayerPrefs.GetInt("Controls"));
        Assert.False(PlayerController2.touchControls);
        Tap(670, 435);
        Assert.True(PlayerController2.touchControls);

        // Each of these taps turns its option off and saves 0 to its pref.
        Tap(580, 530);
        Assert.Equal(0, PlayerPrefs.GetInt("Tutorials"));
        Tap(580, 625);
        Assert.Equal(0, PlayerPrefs.GetInt("StatTracking"));
        Assert.False(MainMenu3.trackStats);

        // The same top-right spot closes the panel.
        Tap(1200, 60);
        Assert.Null(Play.Drawn("SETTINGS"));
    }

    [Fact]
    public void CreditsShowTheVersionAndClose()
    {
        Menu(0);
        Tap(1225, 740);
        Assert.NotNull(Play.Drawn("CREDITS"));
        Assert.NotNull(Play.Drawn("v1"));
        Tap(1200, 60);
        Assert.Null(Play.Drawn("CREDITS"));
    }

    [Fact]
    public void StatisticsShowTheSavedValues()
    {
        // Stats is 37 values joined by slashes. Fields 0 and 33 are drawn in metres, one per line.
        string[] stats = System.Linq.Enumerable.Repeat("0", 37).ToArray();
        stats[0] = "1234";
        stats[33] = "321";
        Menu(0, () => PlayerPrefs.SetString("Stats", string.Join("/", stats)));
        Tap(1000, 460);
        Assert.Contains("1234M\n321M\n", Play.Screen());
    }

    [Fact]
    public void MySpyEquipsGadgetsAndAbilitiesAndSellsOutfits()
    {
        MainMenu3 menu = Menu(2500, () =>
        {
            // The Pistol is owned at index 0 and Clone is owned for ever, so both can be equipped
            // in My Spy.
            Play.Equip("Pistol", 0);
            PlayerPrefs.SetInt("Clone-Ability", 1);
            PlayerPrefs.SetInt("Clone-AbilityRuns", -1);
        });
        Tap(1000, 145);
        Tap(280, 230);
        Tap(280, 500);
        Assert.Equal(1, PlayerPrefs.GetInt("LongRun_FirstGadget"));
        Assert.Equal("Pistol", MainMenu3.firstGadget.name);
        Tap(280, 230);
        Tap(280, 358);
        Tap(280, 500);
        Assert.Equal(1, PlayerPrefs.GetInt("LongRun_Ability"));
        Assert.Equal("Clone", MainMenu3.ability.name);

        Tap(280, 230);
        Tap(280, 486);
        Tap(280, 360);
        Assert.True(GameObject.Find("Outfit 0") != null);
        // Buying outfit 0 takes 2000 of the 2500 coins, leaving 500, and sets the Agent pref.
        Tap(1100, 760);
        Assert.Equal(500, MainMenu3.TapCoins);
        Assert.Equal("true", PlayerPrefs.GetString("Agent"));
        Assert.Equal(0, PlayerPrefs.GetInt("LongRun_Outfit"));

        Tap(280, 630);
        // After the last tap, no button is drawn at x 957.
        Assert.DoesNotContain(GUI.Drawn, e => e.Kind == "Button" && e.Rect.x == 957);
    }

    [Fact]
    public void TheGadgetStoreSellsForRunsOrForEverAndSendsThePoorToTheCoins()
    {
        MainMenu3 menu = Menu(10000);
        Tap(1000, 250);
        Tap(190, 450);
        Tap(550, 300);
        Tap(550, 420);
        Tap(550, 715);
        // Three Pistol runs cost 500, taking 10000 down to 9500.
        Assert.Equal(3, PlayerPrefs.GetInt("Pistol-GadgetRuns"));
        Assert.Equal(9500, MainMenu3.TapCoins);

        Tap(900, 300);
        Tap(900, 610);
        Tap(900, 715);
        // The Taser bought for ever costs 6000, leaving 3500, with runs -1 marking it permanent.
        Assert.Equal(-1, PlayerPrefs.GetInt("Taser-GadgetRuns"));
        Assert.Equal(1, PlayerPrefs.GetInt("Taser-Gadget"));
        Assert.Equal(3500, PlayerPrefs.GetInt("Long_Run_TapCoins"));

        Tap(1200, 300);
        Tap(1200, 610);
        Tap(1200, 715);
        // A third purchase the 3500 left cannot cover opens the coin store and charges nothing.
        Assert.NotNull(Play.Drawn("COINS"));
        Assert.Equal(3500, MainMenu3.TapCoins);
    }

    [Fact]
    public void AnUpgradeRaisesTheLevelAndSetsTheGadgetsValues()
    {
        MainMenu3 menu = Menu(5000, () => Play.Equip("Pistol", 1));
        Tap(1000, 250);
        Tap(550, 450);
        Tap(550, 300);
        Gadget pistol = menu.gadgets[1];
        // The upgrade costs 1000 (5000 down to 4000) and raises the level to 1 and Pistol-Gadget
        // to 2. It also copies the first upgrade's distance, cooldown and use time into the
        // gadget.
        Assert.Equal(1, pistol.upgradeLevel);
        Assert.Equal(2, PlayerPrefs.GetInt("Pistol-Gadget"));
        Assert.Equal(4000, MainMenu3.TapCoins);
        Assert.Equal(pistol.upgrades[0].distanceChange, pistol.distance);
        Assert.Equal(pistol.upgrades[0].cooldownChange, pistol.cooldownTime);
        Assert.Equal(pistol.upgrades[0].useTimeChange, pistol.useTime);
    }

    [Fact]
    public void TheAbilityStoreSellsCloneForTwelveRuns()
    {
        Menu(5000);
        Tap(1000, 250);
        Tap(900, 450);
        Tap(550, 300);
        Tap(550, 515);
        Tap(550, 715);
        // Clone for twelve runs costs 3000, taking 5000 down to 2000.
        Assert.Equal(12, PlayerPrefs.GetInt("Clone-AbilityRuns"));
        Assert.Equal(2000, MainMenu3.TapCoins);
    }

    [Fact]
    public void TheUtilityStoreSellsRevives()
    {
        Menu(3000);
        Tap(1000, 250);
        Tap(1200, 450);
        Tap(190, 300);
        // One revive costs 2500 of the 3000 coins.
        Assert.Equal(1, PlayerPrefs.GetInt("respawn"));
        Assert.Equal(500, MainMenu3.TapCoins);
    }

    [Fact]
    public void CoinPacksGoToBillingWhichGrantsOnlyWhatIsPaid()
    {
        Menu(0);
        Tap(1000, 250);
        // The swipe scrolls the store's tabs so the coins tab can be reached.
        Inputs.Swipe(1000, 400, 700, 410);
        Tap(1000, 450);
        Assert.NotNull(Play.Drawn("COINS"));
        Tap(900, 450);
        // No purchase is recorded yet, so the pack tap grants nothing.
        Assert.Equal(0, MainMenu3.TapCoins);

        // Play.Fresh clears test purchases, so only these two count: the pack grants 10000 and
        // coin_hack sets the Coin_Hack pref.
        NordarioSoftware.INABManager.AddTestPurchase("coin_pack_1");
        NordarioSoftware.INABManager.AddTestPurchase("coin_hack");
        Tap(900, 450);
        Assert.Equal(10000, MainMenu3.TapCoins);
        Assert.Equal(10000, PlayerPrefs.GetInt("Long_Run_TapCoins"));
        Assert.Equal("True", PlayerPrefs.GetString("Coin_Hack"));
        Inputs.Wait(0.5f);
        // Half a second later the balance is unchanged, so the purchase is not granted twice.
        Assert.Equal(10000, MainMenu3.TapCoins);
    }

    [Fact]
    public void TheMenuPauseAndGameOverReachAchievementsLeaderboardAndFacebook()
    {
        System.IO.StringWriter output = new System.IO.StringWriter();
        System.IO.TextWriter was = System.Console.Out;
        // The calls for achievements, leaderboard and opening a URL are checked through what they
        // print, so console output is captured. The finally block restores the earlier writer even
        // when an assertion fails.
        System.Console.SetOut(output);
        try
        {
            Menu(0);
            Tap(1000, 355);
            Tap(1000, 565);
            Tap(870, 745);
            Assert.Contains("ShowAchievementsUI", output.ToString());
            Assert.Contains("ShowLeaderboardUI", output.ToString());
            Assert.Contains("OpenURL https://www.facebook.com/", output.ToString());

            Play.Run(() => PlayerPrefs.SetInt("Tutorials", 0));
            // The top-right tap pauses the run. The buffer is then cleared so only the pause
            // screen's buttons are checked.
            Tap(1237, 42);
            output.GetStringBuilder().Clear();
            Tap(60, 735);
            Tap(187, 735);
            Assert.Contains("ShowAchievementsUI", output.ToString());
            Assert.Contains("ShowLeaderboardUI", output.ToString());

            // The tap resumes the run, and the steam vent 5 ahead then kills the runner. A further
            // tap at the bottom right comes before the same two buttons are checked again.
            Tap(970, 290);
            Play.Ahead("Prefabs/Traps/Steam Vent", 5);
            Inputs.Wait(2);
            Tap(970, 737);
            output.GetStringBuilder().Clear();
            Tap(60, 735);
            Tap(187, 735);
            Assert.Contains("ShowAchievementsUI", output.ToString());
            Assert.Contains("ShowLeaderboardUI", output.ToString());
        }
        finally
        {
            System.Console.SetOut(was);
        }
    }
}
