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
        Assert.Equal(0, PlayerPrefs.GetInt("Long_Run_TapCoins"));
        Assert.Equal(-1, PlayerPrefs.GetInt("Baton-GadgetRuns"));
        Assert.Equal(1, PlayerPrefs.GetInt("Dash-Ability"));
        Assert.Equal(3, PlayerPrefs.GetInt("LongRun_Outfit"));
        Assert.NotNull(Play.Drawn("TAP ANYWHERE TO PLAY!"));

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
        Inputs.Tap(640, 300);
        Inputs.Wait(0.5f);
        Assert.False(MainMenu3.inMenu);
        Assert.Equal("Baton", GadgetHandler.currentGadget.name);
        Assert.Equal("Dash", MainMenu3.ability.name);
        Assert.NotNull(Play.Drawn("READY!"));
        Assert.True(GameObject.Find("Main Menu").GetComponent<UI>().HUD.enabled);
    }
}
