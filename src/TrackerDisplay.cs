/*
 * Fetches aggregated statistics from the stats server every 30 seconds or on F5 and draws them as
 * a column of totals beside fixed titles, along with the count of unique devices. GetStats splits
 * the reply into a device count and a list of per-device counter sets. It sums each counter across
 * those sets, keeping the maximum for highest run and highest coins. It also builds a leaderboard
 * of Player records ranked by highest run and hands it to the main menu.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


[System.Serializable]
public class Player : IComparable<Player>{
	public string name;
	public int distance;
	public int coins;

    public Player(string _name, int _distance, int _coins)
    {
        name = _name;
        distance = _distance;
        coins = _coins;
    }

    /// <summary>
    /// Compares by distance only, and ranks any player above null.
    /// </summary>
    public int CompareTo(Player comparePlayer) {
		// A null value means that this object is greater.
	    if (comparePlayer == null) {
		    return 1;
		}
		else {
			return this.distance.CompareTo(comparePlayer.distance);
		}
	}
}

public class TrackerDisplay : MonoBehaviour {

	/// <summary>
	/// Seconds since the last fetch, drawn on screen and reset when a fetch starts.
	/// </summary>
	public static float counter = 0.0f;
	public static string display;
	public GUISkin skin;
	public static string[] allStats;
	public static List<string> stats = new List<string>();
	public static int uniques = 0;
	public static List<Player> players = new List<Player>();
	public static string pBestTitles;
	public static string runPlayer;
	public static int runDist;

	// Use this for initialization
	void Start () {
		StartCoroutine(GetStats());
		// One title per counter in Statistics.SaveAll order except current run (index 20),
		// matching the rows the display string skips.
		pBestTitles = 
					  "Total distance run\n" +		//0
					  "Total jumps\n" +
					  "Total distance slid\n" +
					  "Total guards killed\n" +
					  "Total lasers jumped\n" +
					  "Total coins collected\n" +
					  "Coins collected by bots\n" +
					  "Guards tasered\n" +
					  "Guards shot\n" +
					  "Guards beaten\n" +
					  "Cameras tasered\n" +
					  "Cameras shot\n" +
					  "Lasers tasered\n" +
					  "Lasers shot\n" +
					  "Times killed by guard\n" +
					  "Times killed by lasers\n" +
					  "Guards killed by lasers\n" +
					  "Times killed by blockers\n" +
					  "Times killed by missiles\n" +
					  "Coins collected off the roof\n" +
					  "Clones created\n" +
					  "Clones killed by lasers\n" +
					  "Guards distracted by clones\n" +
					  "Times stealth suit activated\n" +
					  "Cameras stealthed past\n" +
					  "Guards stealthed past\n" +
					  "Times gravity changed\n" +
					  "Distance run on the roof\n" +
					  "Lasers deactivated by companion bot\n" +
					  "Guards killed by companion bot\n" +
					  "Missiles defused by companion bot\n" +
					  "Cameras deactivated by companion bot\n" +
					  "Highest run\n" +
					  "Highest coins\n" +
					  "Times revived\n" +
					  "Missions completed";		//36

}

	// Update is called once per frame
	void Update () {
		counter += Time.deltaTime;
		if(counter > 30 || Input.GetKeyDown(KeyCode.F5)){
			StartCoroutine(GetStats());
			counter = 0;
		}
	}

	void OnGUI(){
		GUI.skin = skin;
		GUI.Label(new Rect(0,0,Screen.width, Screen.height), display);
		GUI.Label(new Rect(0,0,Screen.width * 0.7f, Screen.height), pBestTitles);

		GUI.Label(new Rect(Screen.width - 100,50,100,100), counter.ToString());

		// These assignments change the skin's own label style, so they also apply to the first two
		// labels on later frames.
		GUI.skin.label.alignment = TextAnchor.UpperCenter;

		GUI.skin.label.fontSize = Mathf.FloorToInt(38 * UI.aspectRatio.y);
		GUI.Label(new Rect(Screen.width - 100, 0, 100, 100), uniques.ToString());
	}

	public static IEnumerator GetStats(){
		WWWForm form = new WWWForm();
		form.AddField("devID", SystemInfo.deviceUniqueIdentifier);
		WWW w = new WWW ("http://www.stats-server.example/GetStats.php", form);
		yield return w;
		if (w.error != null) {
			print (w.error);
		} else {
			string[] reply = w.text.Split('?');
			// The part before '?' is the device count, and the part after it is a comma-separated
			// list of entries, each a device id and its counters joined by '|'.
			uniques = int.Parse(reply[0]);
			string[] users = reply[1].Split(',');
			string[] userParts = users[0].Split('|');
			string devID = userParts[0];
			string indStats = userParts[1];
			string[] sepStats = indStats.Split('/');
			// allStats starts as the first entry's counters, so that entry is not added again when
			// j is 0.
			allStats = sepStats;
			players.Clear();

			// The loop stops one short of users.Length, so the last comma-separated element is
			// never read.
			for(int j = 0; j < users.Length - 1; j++){
				userParts = users[j].Split('|');
				devID = userParts[0];
				indStats = userParts[1];
				sepStats = indStats.Split('/');

				for(int i = 0; i < allStats.Length; i++){
					// Index 33 (highest run) and index 34 (highest coins) keep the maximum across
					// players; every other stat is summed, the first user's already being in the seed.
					if(i == 33 || i == 34){
						if(int.Parse(allStats[i]) < int.Parse (sepStats[i])){
							allStats[i] = sepStats[i];
						}
					} else if(j > 0){
						allStats[i] = (int.Parse(allStats[i]) + int.Parse (sepStats[i])).ToString();
					}
				}
				// Entries with an empty device id still count toward the totals but get no
				// leaderboard row.
				if(devID != string.Empty){
					players.Add(new Player(devID, int.Parse(sepStats[33]), int.Parse (sepStats[34])));
				}
			}

			display = string.Empty;
			for(int i = 0; i < allStats.Length; i++){
				// Index 20, the current run, is left out so each value lines up with its title.
				if(i != 20)
					display += allStats[i] + "\n";
			}
			// Sort is ascending by distance, so reversing puts the highest run first. The menu
			// receives this same list object, which the next fetch clears and refills.
			players.Sort();
			players.Reverse();
			MainMenu3.top10 = players;
		}
		w.Dispose();
	}
}
