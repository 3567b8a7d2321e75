/*
 * Plays scene interactions through simulated input and checks what is drawn, what is heard and how
 * the run's state changes. The hacking tests place a hacking piece ahead of the player and then
 * drag between nodes, or let frames pass until the hack fails. The tutorial tests wait for a
 * prompt, check that the run holds still, then give the gesture and check that the prompt goes
 * away. The notification and sound tests watch drawn rectangles and audio sources over timed
 * waits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Hacking, tutorials, notifications and sound (J31-J34).</summary>
[Collection("engine")]
public class SceneTests
{
    [Fact]
    public void DraggingEachNodeOntoItsEndNodeCompletesTheHack()
    {
        Play.CoinRun();
        Hacking hacking = Play.Ahead("Prefabs/Levels/Hacking Piece", 40).GetComponentInChildren<Hacking>();
        Engine.Step();
        // Each drag goes from (640, 400 + r) to (640, 400 − r), the point opposite on the same
        // radius around the screen centre.
        float[] radii = { 327.5f, 252.5f, 177.5f };
        for (int i = 0; i < 3; i++)
        {
            Input.SetPointer(640, 400 + radii[i]);
            Input.Press(0);
            Engine.Step();
            Input.SetPointer(640, 400 - radii[i]);
            Engine.Step();
            Input.Release(0);
            Engine.Step();
            // Each finished link colours two textures green, so halving the green count gives the
            // number of links done. The third drag is not counted because "HACK COMPLETE" is shown
            // in its place.
            if (i < 2) Assert.Equal(i + 1, Object.FindObjectsOfType(typeof(GUITexture)).Cast<GUITexture>().Count(g => g.color == Color.green) / 2);
        }
        Assert.Contains("HACK COMPLETE", Play.Screen());
        Inputs.Wait(2.5f);
        Assert.False(hacking.enabled);
        Assert.False(PlayerController2.dead);
    }

    [Fact]
    public void AFirewallReachingANodeFailsTheHackAndKills()
    {
        Play.CoinRun();
        Play.Ahead("Prefabs/Levels/Hacking Piece", 40);
        bool failed = false;
        // The message is recorded on any frame it appears in, across up to 2400 steps, because it
        // may not still be drawn once the player is dead.
        for (int i = 0; i < 60 * 40 && !PlayerController2.dead; i++)
        {
            Engine.Step();
            failed |= Play.Drawn("HACK FAILED") != null;
        }
        Assert.True(PlayerController2.dead);
        Assert.True(failed);
    }

    [Fact]
    public void ATutorialPromptFreezesTheRunUntilDone()
    {
        GameObject player = Play.CoinRun(true);
        LaserTrap trap = Play.Ahead("Prefabs/Traps/Laser Trap", 9).GetComponentInChildren<LaserTrap>();
        // The trap's holder is put under a new "Piece" object, and overrideRandom with Jump fixes
        // which laser appears.
        trap.transform.parent.parent = new GameObject("Piece").transform;
        trap.overrideRandom = true;
        trap.laserType = LaserType.Jump;
        Inputs.Wait(1);
        Assert.NotNull(Play.Drawn("SWIPE UP TO JUMP THE LASER"));
        float x = player.transform.position.x;
        Inputs.Wait(1);
        // Unchanged x after another second shows that the prompt has frozen the run.
        Assert.Equal(x, player.transform.position.x);
        Inputs.Swipe(640, 600, 640, 300);
        // Completing the gesture stores "TRUE" under "LaserJump".
        Assert.Equal("TRUE", PlayerPrefs.GetString("LaserJump"));
        Inputs.Wait(2);
        Assert.False(PlayerController2.dead);
        Assert.True(player.transform.position.x > x + 5);
        Assert.Null(Play.Drawn("SWIPE UP TO JUMP THE LASER"));
    }

    [Fact]
    public void TheTutorialLevelShowsItsGesturePrompt()
    {
        // each prompt, at its mark, waits for its gesture: a swipe up, a swipe down, two taps
        Play.Load(Scenes.Tutorial, () => PlayerPrefs.SetInt("Controls", 1));
        Inputs.Wait(0.5f);
        Assert.NotNull(Play.Drawn("Swipe up to Jump"));
        Inputs.Swipe(640, 600, 640, 300);
        Inputs.Wait(0.1f);
        Assert.Null(Play.Drawn("Swipe up to Jump"));
        // Each loop polls every 0.1 seconds, for at most 5 seconds, until the next prompt is
        // drawn.
        for (int i = 0; i < 50 && Play.Drawn("Swipe down to Slide") == null; i++) Inputs.Wait(0.1f);
        Inputs.Swipe(640, 300, 640, 600);
        for (int i = 0; i < 50 && Play.Drawn("Tap to Hide") == null; i++) Inputs.Wait(0.1f);
        Inputs.Tap(640, 300);
        Assert.NotNull(Play.Drawn("Tap to Unhide"));
        Inputs.Tap(640, 300);
        Inputs.Wait(0.1f);
        Assert.DoesNotContain("Tap to", Play.Screen());
        Assert.Empty(Play.Errors());
    }

    [Fact]
    public void NotificationsSlideInStayAndSlideOut()
    {
        Play.Fresh();
        MainMenu3.checkUpdate = false;
        Engine.LoadScene(Scenes.Game);
        Inputs.Wait(0.2f);
        Notification.DrawNotification("GADGET", "Your Pistol will run out", Notification.NotificationType.Highscore, 2);
        Inputs.Wait(0.5f);
        // A negative x means the notification is still sliding in from the left edge.
        Assert.True(Play.Drawn("GADGET").Rect.x < 0);
        Inputs.Wait(1);
        // After sliding in it rests at an x of 100 to 110.
        Assert.InRange(Play.Drawn("GADGET").Rect.x, 100, 110);
        Assert.NotNull(Play.Drawn("Your Pistol will run out"));
        Inputs.Wait(1.5f);
        Assert.NotNull(Play.Drawn("GADGET"));
        Inputs.Wait(1.5f);
        // With a 2-second duration plus its slides, the notification is gone 4.5 seconds after it
        // was raised.
        Assert.Null(Play.Drawn("GADGET"));

        // a queued notification slides in when the one before it has left
        Notification.DrawNotification("GADGET", "Dismissed", Notification.NotificationType.Highscore, 30);
        Notification.DrawNotification("NEXT", "Queued", Notification.NotificationType.Highscore, 2);
        Inputs.Wait(1.5f);
        // Dismissing index 0 removes the 30-second notification early, which lets the queued one
        // slide in.
        Notification.DismissNotification(0);
        Inputs.Wait(1.5f);
        Assert.Null(Play.Drawn("GADGET"));
        Inputs.Wait(1);
        Assert.InRange(Play.Drawn("NEXT").Rect.x, 100, 110);
    }

    [Fact]
    public void MusicAlarmAndTheHackingDoorSound()
    {
        Play.Load(Scenes.Game, () => PlayerPrefs.SetInt("Tutorials", 0));
        Inputs.Wait(0.2f);
        Assert.True(GameObject.Find("Menu Music").audio.isPlaying);
        Assert.False(GameObject.Find("Run Music").audio.isPlaying);
        // Tapping to play swaps the menu music for the run music.
        Inputs.Tap(640, 300);
        Inputs.Wait(0.2f);
        Assert.True(GameObject.Find("Run Music").audio.isPlaying);
        Assert.False(GameObject.Find("Menu Music").audio.isPlaying);

        // The piece is placed 10 units behind the player so that its door has already been
        // reached.
        GameObject piece = Play.Ahead("Prefabs/Levels/Hacking Piece", -10);
        GameObject door = piece.transform.Find("Door").gameObject;
        Inputs.Wait(1);
        Assert.Equal("Open", door.animation.Playing);
        Assert.True(door.audio.isPlaying);
        Object.Destroy(piece);

        Play.Ahead("Prefabs/Traps/Security Camera", 8);
        Inputs.Wait(1.5f);
        Assert.True(MissileLauncher.alert);
        Assert.True(GameObject.Find("Alarm").audio.isPlaying);
        // The loop waits up to 30 seconds for the alert to clear. The alarm sound must then stop
        // as well.
        for (int i = 0; i < 60 && MissileLauncher.alert; i++) Inputs.Wait(0.5f);
        Inputs.Wait(0.1f);
        Assert.False(GameObject.Find("Alarm").audio.isPlaying);


    }
}
