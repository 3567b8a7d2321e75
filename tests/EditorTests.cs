/*
 * These tests drive the level editor scene. Tap presses the centre of the rectangle where a
 * button's text was drawn and then waits 0.1 s so the scene handles the press. The first test
 * places a laser trap and a guard, renames the section, saves it and reads back the decrypted
 * file. It then clears the scene and loads the section again. The second test opens the level list
 * and checks that picking an entry closes it without also pressing the buttons drawn underneath.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The level editor scene (J36), tapped where its GUILayout draws the buttons.</summary>
[Collection("engine")]
public class EditorTests
{
    static void Tap(string text)
    {
        // The test expects Drawn to give the element last drawn with this text, in GUI pixels with
        // the origin at the top left, and null when the text was not drawn.
        GUI.Element e = Play.Drawn(text);
        Inputs.Tap(e.Rect.center.x, e.Rect.center.y);
        Inputs.Wait(0.1f);
    }

    [Fact]
    public void SectionsAreBuiltSavedClearedAndLoadedBack()
    {
        string desktop = "c:/Users/LevelDesigner/Desktop";
        // Removes the folder the save is written under, so the file checked below can only come
        // from this run.
        if (Directory.Exists("c:")) Directory.Delete("c:", true);
        Play.Load(Scenes.Editor);
        Tap("Traps");
        Tap("Laser Trap");
        GameObject trap = GameObject.Find("Laser Trap(Clone)");
        // The trap is expected at one exact spawn point; a change to where the editor places new
        // pieces breaks this line first.
        Assert.Equal(new Vector3(-25.67187f, -18.48882f, 60.11183f), trap.transform.position);
        Tap("Guards");
        Tap("Guard Baton");
        GameObject guard = GameObject.Find("Guard_Baton(Clone)");
        Assert.NotNull(guard);

        Tap("Test Section");
        // Twelve backspaces erase the section's old name before the new one is typed. Typed text
        // lasts for one frame only, so Engine.Step runs a frame to feed it to the focused field
        // before the next tap.
        Input.Type(new string('\b', 12) + "Street");
        Engine.Step();
        Tap("Save Section");
        string saved = Files.Decrypt(File.ReadAllText(desktop + "/Street.lvl"));
        // Each placed piece is stored as its prefab name, without "(Clone)", followed by the
        // string forms of its position and rotation, joined by colons.
        Assert.Contains("Laser Trap:" + trap.transform.position + ":" + trap.transform.rotation, saved);
        Assert.Contains("Guard_Baton:" + guard.transform.position + ":" + guard.transform.rotation, saved);

        Tap("New Section");
        // A destroyed Unity object compares equal to null, so this checks that the placed trap was
        // destroyed. The level, camera and light checked next are kept.
        Assert.True(trap == null);
        Assert.NotNull(GameObject.Find("Level"));
        Assert.NotNull(GameObject.Find("Main Camera"));
        Assert.NotNull(GameObject.Find("Directional light"));

        Tap("Load Section");
        GameObject loaded = GameObject.Find("Laser Trap(Clone)");
        // The loaded trap sits at the saved position rounded to one decimal, for example -25.67187
        // becomes -25.7. So the file keeps only what the position's string form prints.
        Assert.Equal(new Vector3(-25.7f, -18.5f, 60.1f), loaded.transform.position);
        Assert.NotNull(GameObject.Find("Guard_Baton(Clone)"));
        Directory.Delete("c:", true);
    }

    [Fact]
    public void APickFromTheLevelListClosesItWithoutPressingTheButtonsBelow()
    {
        Play.Load(Scenes.Editor);
        Tap("Level 1");
        Assert.NotNull(Play.Drawn("Level 9"));
        // A tap inside the open list, below its first row, which the asserts after it treat as a
        // pick of the second level.
        Inputs.Tap(150, 175);
        Inputs.Wait(0.1f);
        Assert.NotNull(Play.Drawn("Level 2"));
        Assert.Null(Play.Drawn("Level 9"));
        // The laser trap button is not drawn, so the tap did not reach the buttons under the list.
        Assert.Null(Play.Drawn("Laser Trap"));
        Assert.Empty(Play.Errors());
    }
}
