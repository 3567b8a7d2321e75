/*
 * Keeps one current mission, checks it every frame outside the menu, and on completion pays its
 * reward into the run's coins and draws a new random mission. Missions are built from the shared
 * counters in Statistics, so those must be loaded first, and the previous mission's type is left
 * out of the next draw. It also posts the statistics string to a stats server through a coroutine
 * run on the component instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionHandler : MonoBehaviour {

	public static Mission currMiss;
	private static MainMenu3 menu;
	public static Mission prev;
	public static List<int> availableMissions = new List<int>();
	public static MissionHandler instance;
	
	// Use this for initialization
	void Start () {
		menu = GameObject.Find("Main Menu").GetComponent<MainMenu3>();
		// Counters are loaded before the first mission, so its start values are the saved totals.
		Statistics.LoadAll();
		MakeMissions();
		// SendStats runs its coroutine on this instance, so it can only be called after Start has
		// run.
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		if(!MainMenu3.inMenu){
			if(currMiss.Check()){
				UI.collectedCoins += currMiss._reward;
				// prev is set before MakeMissions so GenerateMission leaves out this mission's
				// type, and it is kept for the notification.
				prev = currMiss;
				MakeMissions();
				UI.MissionNotification(prev, currMiss, false);
			}
		}
	}

	public static void MakeMissions(){
		currMiss = GenerateMission();
	}

	static Mission GenerateMission(){
		availableMissions.Clear();
		availableMissions.Add(0);
		availableMissions.Add(1);
		availableMissions.Add(2);
		availableMissions.Add(3);
		availableMissions.Add(4);
		availableMissions.Add(5);
		availableMissions.Add(6);

		// The gadget-specific types, 7 for the Taser and 8 to 10 for the Pistol, are only offered
		// outside the menu.
		if(!MainMenu3.inMenu){
			if(GadgetHandler.firstGadget.name == "Taser")
				availableMissions.Add(7);
			if(GadgetHandler.firstGadget.name == "Pistol"){
				availableMissions.Add(8);
				availableMissions.Add(9);
				availableMissions.Add(10);
			}
		}

		// At least six types remain after the previous one is removed, so the draw below never
		// indexes an empty list.
		if(prev != null && availableMissions.Contains(prev._type))
			availableMissions.Remove(prev._type);

		// Random.Range with int bounds excludes the maximum, so rand is 1 to 5.
		int rand = Random.Range(1, 6);

		int missNum = availableMissions[Random.Range(0,availableMissions.Count)];
		// The run counter is lowered to the current run distance, so a new run-distance mission
		// counts from where the player is now.
		if(UI.distanceRun < Statistics.currentRun.num){
			Statistics.currentRun.num = Mathf.RoundToInt(UI.distanceRun);
		}

		string title;
		Mission newMiss;
		switch(missNum){
			case 0:
				// e.g. rand 3 gives "Collect 30 coins" with a reward of 60.
				rand*=10;
				title = "Collect " + rand.ToString() + " coins";
				newMiss = new Mission(title, 2 * rand, rand, Statistics.coinsCollected, missNum);		
				break;
			case 1:
				rand*=10;
				title = "Slide " + rand.ToString() + " metres";
				// e.g. rand 40 gives a reward of 20 + 20 = 40.
				newMiss = new Mission(title, 20 + (int)(rand * 0.5f), rand, Statistics.distanceSlid, missNum);
				break;
			case 2:
				title = "Kill " + rand.ToString() + " guards";
				newMiss = new Mission(title, rand*40, rand, Statistics.guardsKilled, missNum);
				break;
			case 3:
				rand *= 20;
				title =  "Run " + rand.ToString() + " metres";
				newMiss = new Mission(title, rand, rand, Statistics.currentRun, missNum);			
				break;
			case 4:
				title = "Jump over " + rand.ToString() + " lasers";
				newMiss = new Mission(title, rand*10, rand, Statistics.lasersJumped, missNum);
				break;
			case 5:
				rand *= 20;
				title = "Run " + rand.ToString() + " metres without collecting coins";
				// A second amount of 0 makes the second end equal to the coin count now, which
				// Check requires to stay unchanged.
				newMiss = new Mission(title, rand, rand, Statistics.currentRun, 0, Statistics.coinsCollected, missNum);
				break;
			case 6:
				title = "Slide under " + rand.ToString() + " lasers";
				newMiss = new Mission(title, rand*10, rand, Statistics.lasersSlid, missNum);
				break;
			case 7: //taser usage
				title = "Shoot " + rand.ToString() + " guards with the taser";
				newMiss = new Mission(title, rand*20, rand, Statistics.guardsTasered, missNum);
				break;
			case 8: //gun guards
				title = "Shoot " + rand.ToString() + " guards with the gun";
				newMiss = new Mission(title, rand*20, rand, Statistics.guardsShot, missNum);
				break;
			case 9: //gun lasers
				title = "Shoot " + rand.ToString() + " lasers with the gun";
				newMiss = new Mission(title, rand*20, rand, Statistics.lasersShot, missNum);
				break;
			case 10: //gun cameras
				title = "Shoot " + rand.ToString() + " cameras with the gun";
				newMiss = new Mission(title, rand*20, rand, Statistics.camerasShot, missNum);
				break;
			default:
				title = "Blah " + rand.ToString() + " lasers";
				newMiss = new Mission(title, 500 , rand, Statistics.lasersJumped, missNum);
				break;
		}

		return newMiss;
	}

	//STATS
	public static void SendStats(string stats){
		instance.StartCoroutine( Send( stats ));
	}

	static IEnumerator Send(string stats){
		string userName = MainMenu3.inputUser;
		print(userName);
		WWWForm form = new WWWForm();

		// A default name is stored the first time, so the form always has a name to send.
		if(!PlayerPrefs.HasKey("Long_Run_name")){
			PlayerPrefs.SetString("Long_Run_name","Username");
		}
		
		userName = PlayerPrefs.GetString("Long_Run_name");
		
		form.AddField( "name", userName );
		form.AddField( "devID", SystemInfo.deviceUniqueIdentifier );
		form.AddField( "stats", stats );
		
		// The request starts on construction, and yielding waits for it to finish before the
		// handle is disposed.
		WWW w = new WWW( "http://www.stats-server.example/AddStat.php", form );
		yield return w;
		w.Dispose();
	}
}
