/*
 * Queues notifications in a static list and shows only the head one as a banner that slides in
 * from the left, holds, then slides out. The static transOff is the phase: 0 holds and counts
 * visible time, 1 slides out and drops the head, and 2 slides the next one in. DrawNotification
 * appends and forces the slide-in phase, and DismissNotification shortens the head's remaining
 * time. OnGUI draws the head each GUI pass, shifted by transitionAnimation and scaled by
 * UI.aspectRatio. For update checks, the frame, icon, title colour and text follow
 * MainMenu3.updateStatus.
 */
using UnityEngine;
using System.Collections.Generic;


public class Notification : MonoBehaviour {

    public Texture2D[] notificationBase;
    public List<Texture2D> Icons = new List<Texture2D>();
    public Font[] fonts;
    /// <summary>
    /// Horizontal banner offset before scaling: -550 puts the 511-wide banner at x = -540, fully
    /// off screen, and 0 shows it fully.
    /// </summary>
    float transitionAnimation;
    static int transOff;

    public enum NotificationType
    {
        UpdateCheck,
        Highscore
    }

    class QueuedNotification
    {
        public string title;
        public string description;
        public NotificationType type;
        public int duration;

        public QueuedNotification(string titl, string desc, NotificationType nType, int dur)
        {
            title = titl;
            description = desc;
            type = nType;
            duration = dur;
        }
    }

    static List<QueuedNotification> notifications = new List<QueuedNotification>();

    static float notificationTimer = 0;

	void Start () {
        transitionAnimation = -550;

	}
	
	// Update is called once per frame
	void Update () {
        if (transOff == 0)
        {
            if (notifications.Count > 0 && transitionAnimation >= 0)
            {
                // The timer only runs while the head is fully shown, so duration counts seconds of
                // full visibility. With duration 3, phase 1 starts after 3 visible seconds.
                notificationTimer += 1 * Time.deltaTime;
                //TIMER EXCEEDED OUT NOTIFICATION IS ON SCREEN
                if (notificationTimer > notifications[0].duration)
                {
                    transOff = 1;
                }
            }
        }
        //FAKE THEREFORE EXIT NOTIFICATION IS ON THE SCREEN
        if (notifications.Count > 0 && transOff == 1)
        {
            // At 550 units per second, each slide takes about one second.
            transitionAnimation -= 550 * Time.deltaTime;
            if(transitionAnimation <= -550)
            {
                // The head is removed only once it is off screen, and the timer resets so the next
                // entry starts from zero. If the list is now empty, the phase stays 2 and the
                // offset stays near -550 until something is queued.
                notifications.RemoveAt(0);
                notificationTimer = 0;
                // The next notification in the queue slides in.
                transOff = 2;
            }
        }
        if (notifications.Count > 0 && transOff == 2)
        {
            transitionAnimation += 550 * Time.deltaTime;
            // A frame step can overshoot, leaving the offset slightly above 0, which still counts
            // as fully shown.
            if(transitionAnimation >= 0)
            {
                transOff = 0;
            }
        }
	}

    void OnGUI()
    {
        if (notifications.Count > 0)
        {
            //UPDATE NOTIFICATIONS
            if (notifications[0].type == NotificationType.UpdateCheck)
            {

                // The frame texture is indexed by updateStatus, so notificationBase needs an entry
                // for every status that can occur.
                GUI.DrawTexture(new Rect((transitionAnimation + 10) * UI.aspectRatio.x, 10 * UI.aspectRatio.y, 511 * UI.aspectRatio.x, 107 * UI.aspectRatio.y), notificationBase[MainMenu3.updateStatus]);
                // Statuses 0 and 2 share Icons[0], status 1 uses Icons[1], and status 3 uses
                // Icons[2].
                if (MainMenu3.updateStatus == 0)
                {
                    GUI.DrawTexture(new Rect((transitionAnimation + 14) * UI.aspectRatio.x,14 * UI.aspectRatio.y, 99 * UI.aspectRatio.x, 99 * UI.aspectRatio.y), Icons[0]);
                }
                if (MainMenu3.updateStatus == 1)
                {
                    GUI.DrawTexture(new Rect((transitionAnimation + 14) * UI.aspectRatio.x, 14 * UI.aspectRatio.y, 99 * UI.aspectRatio.x, 99 * UI.aspectRatio.y), Icons[1]);
                }
                if (MainMenu3.updateStatus == 2)
                {
                    GUI.DrawTexture(new Rect((transitionAnimation + 14) * UI.aspectRatio.x, 14 * UI.aspectRatio.y, 99 * UI.aspectRatio.x, 99 * UI.aspectRatio.y), Icons[0]);
                }
                if (MainMenu3.updateStatus == 3)
                {
                    GUI.DrawTexture(new Rect((transitionAnimation + 14) * UI.aspectRatio.x, 14 * UI.aspectRatio.y, 99 * UI.aspectRatio.x, 99 * UI.aspectRatio.y), Icons[2]);
                }
                
                
            }

                //WINDOW TITLE COLOR
                GUI.skin.label.font = fonts[0];

                // The title colour follows updateStatus for every notification type, not only
                // update checks.
                if(MainMenu3.updateStatus == 0)
                    GUI.color = new Color32(88, 193, 241, 255);
                if(MainMenu3.updateStatus == 1)
                    GUI.color = new Color32(153, 204,  0,  255);
                if (MainMenu3.updateStatus == 2)
                    GUI.color = new Color32(255, 187, 51, 255);
                if (MainMenu3.updateStatus == 3)
                    GUI.color = new Color32(219, 60, 60, 255);
                GUI.skin.label.fontSize = Mathf.FloorToInt(30 * UI.aspectRatio.y);
                GUI.skin.label.alignment = TextAnchor.UpperCenter;
                GUI.Label(new Rect((transitionAnimation + 100) * UI.aspectRatio.x, 15 * UI.aspectRatio.y, 421 * UI.aspectRatio.x, 97 * UI.aspectRatio.y), notifications[0].title.ToUpper());

                //TEXT FACE
                GUI.skin.label.font = fonts[1];
                GUI.color = new Color32(230, 230, 230, 255);
                GUI.skin.label.fontSize = Mathf.FloorToInt(25 * UI.aspectRatio.y);
                GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                if (notifications[0].type == NotificationType.UpdateCheck)
                {
                    if (MainMenu3.updateStatus == 0)
                    {
                        GUI.Label(new Rect((transitionAnimation + 100) * UI.aspectRatio.x, 35 * UI.aspectRatio.y, 421 * UI.aspectRatio.x, 87 * UI.aspectRatio.y), notifications[0].description);
                    }
                    if (MainMenu3.updateStatus == 1)
                    {
                        GUI.Label(new Rect((transitionAnimation + 100) * UI.aspectRatio.x, 35 * UI.aspectRatio.y, 421 * UI.aspectRatio.x, 87 * UI.aspectRatio.y), "You have the latest version");
                    }
                    if (MainMenu3.updateStatus == 2)
                    {
                        GUI.Label(new Rect((transitionAnimation + 100) * UI.aspectRatio.x, 35 * UI.aspectRatio.y, 421 * UI.aspectRatio.x, 87 * UI.aspectRatio.y), "There is an Update Available, Click here to download");
                        // A clear colour makes the button invisible while it covers the whole
                        // banner, so a tap anywhere on it opens the download page. Colour goes
                        // back to white so later drawing is visible.
                        GUI.color = Color.clear;
                        if(GUI.Button(new Rect((transitionAnimation + 10) * UI.aspectRatio.x, 10 * UI.aspectRatio.y, 511 * UI.aspectRatio.x, 107 * UI.aspectRatio.y), string.Empty))
                        {
                            Application.OpenURL("https://play.google.com/store/apps/details?id=com.WelriRix.LongRun&hl=en");
                        }
                        GUI.color = Color.white;
                    }
                    if (MainMenu3.updateStatus == 3)
                    {
                        GUI.Label(new Rect((transitionAnimation + 100) * UI.aspectRatio.x, 35 * UI.aspectRatio.y, 421 * UI.aspectRatio.x, 87 * UI.aspectRatio.y), "There Is a Problem Connecting to our Server");
                    }
                }
                else
                {
                    // Any type other than update checks just shows the queued description.
                    GUI.Label(new Rect((transitionAnimation + 100) * UI.aspectRatio.x, 35 * UI.aspectRatio.y, 421 * UI.aspectRatio.x, 87 * UI.aspectRatio.y), notifications[0].description);
                }
            
            // Resetting GUI.color keeps the tint from leaking into other GUI drawn in the same
            // pass.
            GUI.color = Color.white;
        }
    }

    /// <summary>
    /// Appends to the end of the queue. Phase 2 slides the banner in; if the head is already fully
    /// shown, the next Update finds the offset at or above 0 and returns at once to phase 0.
    /// </summary>
    public static void DrawNotification(string title, string description, NotificationType type, int duration)
    {
        notifications.Add(new QueuedNotification(title, description, type, duration));
        transOff = 2;
    }

    /// <summary>
    /// Sets the head's duration to dismissTime and restarts its timer, so it leaves after
    /// dismissTime more visible seconds. A value of 0 makes it start sliding out on the first frame
    /// it is fully shown.
    /// </summary>
    public static void DismissNotification(int dismissTime)
    {
        if (notifications.Count > 0)
        {
            notificationTimer = 0;
            notifications[0].duration = dismissTime;
        }
    }
}
