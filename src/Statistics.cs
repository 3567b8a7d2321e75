/*
 * Holds every gameplay counter as a shared static Stat and stores them together under one
 * PlayerPrefs key as 37 slash-separated integers. SaveAll builds the string in a fixed order,
 * writes and flushes it, then hands it to MissionHandler to post. LoadAll reads the same positions
 * back, so both lists, and the index-based titles and totals in TrackerDisplay, must keep that
 * order. Missions hold references to these objects, so loading changes the values in place rather
 * than replacing them.
 */
using UnityEngine;

public class Statistics : MonoBehaviour {

	/// <summary>
	/// Each field is created once and not reassigned here, which lets missions keep a reference and
	/// compare it by identity.
	/// </summary>
	public static Stat overallDistance = new Stat();
	public static Stat jumps = new Stat();
	public static Stat distanceSlid = new Stat();
	public static Stat guardsKilled = new Stat();
	public static Stat lasersJumped = new Stat();
	public static Stat lasersSlid = new Stat();
	public static Stat coinsCollected = new Stat();
	public static Stat botCoins = new Stat();

	public static Stat guardsTasered = new Stat();
	public static Stat guardsShot = new Stat();
	public static Stat guardsBeaten = new Stat();
	public static Stat camerasTasered = new Stat();
	public static Stat camerasShot = new Stat();
	public static Stat lasersTasered = new Stat();
	public static Stat lasersShot = new Stat();

	public static Stat beatenDown = new Stat();
	public static Stat fried = new Stat();
	public static Stat guardsFried = new Stat();
	public static Stat splatted = new Stat();
	public static Stat blownUp = new Stat();

	public static Stat roofCoinsCollected = new Stat();

	public static Stat currentRun = new Stat();
	public static Stat totalClones = new Stat();
	public static Stat clonesLasered = new Stat();

	public static Stat guardsDistracted = new Stat();

	public static Stat totalStealths = new Stat();
	public static Stat camerasStealthed = new Stat();
	public static Stat guardsStealthed = new Stat();

	public static Stat gravityTotal = new Stat();
	public static Stat roofDistance = new Stat();

	public static Stat botLasers = new Stat();
	public static Stat botGuards = new Stat();
	public static Stat botMissiles = new Stat();
	public static Stat botCameras = new Stat();

	public static Stat highestRun = new Stat();
	public static Stat highestCoins = new Stat();

	public static Stat revives = new Stat();
	public static Stat missionsComp = new Stat();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void SaveAll(){
		// A counter's position in this list is the index that LoadAll parses and TrackerDisplay
		// labels. lasersSlid has no position, so it is not written. Appending a counter keeps the
		// existing indices, while inserting one shifts every later index.
		string save = string.Concat(
			overallDistance.num, "/", //0
			jumps.num, "/",
			distanceSlid.num,"/",
			guardsKilled.num,"/",
			lasersJumped.num, "/",
			coinsCollected.num,"/",
			botCoins.num,"/",
			guardsTasered.num,"/",
			guardsShot.num,"/",
			guardsBeaten.num,"/",
			camerasTasered.num,"/",
			camerasShot.num,"/",
			lasersTasered.num,"/",//12
			lasersShot.num,"/",
			beatenDown.num,"/",
			fried.num,"/",
			guardsFried.num,"/",
			splatted.num,"/",
			blownUp.num,"/",
			roofCoinsCollected.num,"/",
			currentRun.num,"/",
			totalClones.num,"/",
			clonesLasered.num,"/",
			guardsDistracted.num,"/",
			totalStealths.num,"/",
			camerasStealthed.num,"/",//25
			guardsStealthed.num,"/",
			gravityTotal.num,"/",
			roofDistance.num,"/",
			botLasers.num,"/",
			botGuards.num,"/",
			botMissiles.num,"/",
			botCameras.num,"/",
			highestRun.num,"/",
			highestCoins.num,"/",
			revives.num,"/",
			missionsComp.num
			);
		
		PlayerPrefs.SetString("Stats", save);
		// PlayerPrefs.Save writes the preferences to disk now rather than waiting for the
		// application to quit.
		PlayerPrefs.Save();

		// This needs MissionHandler.instance to exist, because the post runs as a coroutine on it.
		MissionHandler.SendStats(save);
	}

	public static void LoadAll(){
		if(PlayerPrefs.HasKey("Stats")){
			// Splitting on '/' gives one element per field, which is 37 for a full save.
			string[] indivStats = PlayerPrefs.GetString("Stats").Split('/');

			// A shorter string is deleted and loading stops, so the counters keep their current
			// values. A longer string loads its first 37 fields and ignores the rest.
			if(indivStats.Length < 37){ //old version
				PlayerPrefs.DeleteKey("Stats");
				return;
			}

			// int.Parse throws a FormatException on a field that is not an integer, and any
			// counters before that field stay already set.
			overallDistance.num = int.Parse(indivStats[0]);
			jumps.num = int.Parse (indivStats[1]);
			distanceSlid.num = int.Parse(indivStats[2]);
			guardsKilled.num = int.Parse(indivStats[3]);
			lasersJumped.num = int.Parse(indivStats[4]);
			coinsCollected.num = int.Parse(indivStats[5]);
			botCoins.num = int.Parse (indivStats[6]);
			guardsTasered.num = int.Parse(indivStats[7]);
			guardsShot.num = int.Parse(indivStats[8]);
			guardsBeaten.num = int.Parse(indivStats[9]);
			camerasTasered.num = int.Parse(indivStats[10]);
			camerasShot.num = int.Parse(indivStats[11]);
			lasersTasered.num = int.Parse(indivStats[12]);
			lasersShot.num = int.Parse(indivStats[13]);
			beatenDown.num = int.Parse(indivStats[14]);
			fried.num = int.Parse(indivStats[15]);
			guardsFried.num = int.Parse(indivStats[16]);
			splatted.num = int.Parse(indivStats[17]);
			blownUp.num = int.Parse(indivStats[18]);
			roofCoinsCollected.num = int.Parse(indivStats[19]);
			currentRun.num = int.Parse(indivStats[20]);
			totalClones.num = int.Parse(indivStats[21]);
			clonesLasered.num = int.Parse(indivStats[22]);
			guardsDistracted.num = int.Parse(indivStats[23]);
			totalStealths.num = int.Parse(indivStats[24]);
			camerasStealthed.num = int.Parse(indivStats[25]);
			guardsStealthed.num = int.Parse(indivStats[26]);
			gravityTotal.num = int.Parse(indivStats[27]);
			roofDistance.num = int.Parse(indivStats[28]);
			botLasers.num = int.Parse(indivStats[29]);
			botGuards.num = int.Parse(indivStats[30]);
			botMissiles.num = int.Parse(indivStats[31]);
			botCameras.num = int.Parse(indivStats[32]);
			highestRun.num = int.Parse(indivStats[33]);
			highestCoins.num = int.Parse(indivStats[34]);
			revives.num = int.Parse(indivStats[35]);
			missionsComp.num = int.Parse(indivStats[36]);
		}
	}

	public static void PrintAll(){
		// Prints only the first six counters to the console.
		print(overallDistance.num);
		print (jumps.num);
		print (distanceSlid.num);
		print (guardsKilled.num);
		print (lasersJumped.num);
		print (coinsCollected.num);
	}
}
