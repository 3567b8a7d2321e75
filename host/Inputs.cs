// The host's input and clock: a tap, a swipe and waiting, as the Unity player would feed them to the
// scripts frame by frame. Shared with the tests.
using System.Threading;
using UnityEngine;

public static class Inputs
{
    public static void Tap(float x, float y)
    {
        Input.SetPointer(x, y);
        Input.Press(0);
        Engine.Step();
        Input.Release(0);
        Engine.Step();
    }

    /// <summary>Press at one point, move to the other over a few frames, release.</summary>
    public static void Swipe(float x1, float y1, float x2, float y2)
    {
        Input.SetPointer(x1, y1);
        Input.Press(0);
        Engine.Step();
        for (int i = 1; i <= 4; i++)
        {
            Input.SetPointer(x1 + (x2 - x1) * i / 4, y1 + (y2 - y1) * i / 4);
            Engine.Step();
        }
        Input.Release(0);
        Engine.Step();
    }

    /// <summary>Runs the frames of so many seconds, then lets pending web requests finish.</summary>
    public static void Wait(float seconds)
    {
        for (int i = 0; i < Mathf.RoundToInt(seconds * 60); i++) Engine.Step();
        for (int i = 0; i < 200 && Engine.WaitingForWeb; i++)
        {
            Thread.Sleep(25);
            Engine.Step();
        }
    }
}
