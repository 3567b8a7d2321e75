// Stand-ins for third-party scripts: GoogleAnalytics prints the screens it is told of; BlurEffect
// is an image effect on the camera with nothing of its own here.
using System;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;

    void Awake() { instance = this; }

    public void LogScreen(string title) { Console.WriteLine("Analytics screen " + title); }
}

public class BlurEffect : MonoBehaviour { }
