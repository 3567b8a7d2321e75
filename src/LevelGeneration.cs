/*
 * Streams the level as a chain of prefab pieces. Each time the player passes the current piece's
 * x, the piece before it is destroyed, the current one becomes the previous one and a new piece is
 * placed 63.6213 units further along x. The level band, picked by comparing UI.distanceRun with
 * the levelNEnd thresholds, decides which prefab pool supplies pieces. Near each band's end, and
 * near the end of every hackingDist stretch past level9End, a hacking piece is placed instead.
 * LevelPrefabs holds one band's pool, and levelPrefabs indexes these pools by band.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LevelPrefabs{
    /// <summary>
    /// Candidate pieces for one level band. If this array is empty, the band reuses the pick from
    /// an earlier pool.
    /// </summary>
    public  Object[] levels;

    public LevelPrefabs(Object[] l){
        levels = l;
    }
}

public class LevelGeneration : MonoBehaviour {
	
	public int level1End = 200;
	public int level2End = 500;
	public int level3End = 1000;
	public int level4End = 1700;
	public int level5End = 2600;
	public int level6End = 3700;
	public int level7End = 5000;
	public int level8End = 6500;
	public int level9End = 8200;
	
	public int hackingDist = 1000;
	
	public int level = 1;

    public static LevelGeneration lg;
	
	public static GameObject currentLevelPiece;
	
	public GameObject previousLevelPiece;
	
	public GameObject player;
	
	public static bool steamOn = true; 
	public static bool laserOn = true;
	public static bool missileOn = true;
	public static bool blockerOn = true;


    public List<LevelPrefabs> levelPrefabs;
	
	public GameObject hackingPiece;

    public static bool hasBot;
	
	Object[] tempPrefabs;
	// Use this for initialization
	void Start () {
        if (lg == null)
        {
            lg = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(this);
        player = GameObject.FindWithTag("MainCharacter");
		
		currentLevelPiece = GameObject.Find("Basic");

        level = 1;
		
		miss = gameObject.GetComponent<MissileLauncher>();

        // The test pool is loaded only if testMode is already set when Start runs.
        if(testMode){
            tests = Resources.LoadAll("Prefabs/Levels/Test");
        }
	}

    public static bool testMode;
    CompanionBot bot;

    GameObject combot;
    
	Object[] tests;

    /// <summary>
    /// Extra x offset for the next piece: 63 after a prefab whose name begins with L or l,
    /// otherwise 0.
    /// </summary>
    int largePre;
	
	int previousLevel;

    Object[] temps;

    MissileLauncher miss;
    // Update is called once per frame
    void Update() {
        // The companion bot object is looked up only while it is still null. Once it is found, the
        // coins of each new regular piece are added to CompanionBot.coins.
        if(!MainMenu3.inMenu && GadgetHandler.firstGadget.name == "Bot" && combot == null){
            combot = GameObject.FindWithTag("ComBot");
        }
        // When the player object is gone, the offset resets and the player is looked up again, so
        // the next piece uses the plain spacing.
        if (player == null)
        {
            largePre = 0;
            player = GameObject.FindWithTag("MainCharacter");
        }
        if (currentLevelPiece == null)
        {
            currentLevelPiece = GameObject.Find("Basic");
        }

        // Bands are checked from the highest threshold down, so the first end that is exceeded
        // wins. A run of 650 is past level2End (500) but not level3End (1000), which gives level
        // 3. A distance exactly equal to level1End matches no branch and leaves level as it was.
        if (UI.distanceRun > level9End)
        {
            level = 10;
        }
        else if (UI.distanceRun > level8End)
        {
            level = 9;
        }
        else if (UI.distanceRun > level7End)
        {
            level = 8;
        }
        else if (UI.distanceRun > level6End)
        {
            level = 7;
        }
        else if (UI.distanceRun > level5End)
        {
            level = 6;
        }
        else if (UI.distanceRun > level4End)
        {
            level = 5;
        }
        else if (UI.distanceRun > level3End)
        {
            level = 4;
        }
        else if (UI.distanceRun > level2End)
        {
            level = 3;
        }
        else if (UI.distanceRun > level1End)
        {
            level = 2;
        }
        else if (UI.distanceRun < level1End)
        {
            level = 1;
        }

        if (bot == null && hasBot)
        {

            bot = GameObject.FindWithTag("Bot").GetComponent<CompanionBot>();

            print("Found bot");
        }

		
		// At most one piece is placed per frame, when the player's x passes the current piece's x.
		if(player.transform.position.x > currentLevelPiece.transform.position.x){
			
			//Every 1000 meters makes the game insert the hacking minigame
			
			if(UI.distanceRun > level9End && hackingDist - 31< (UI.distanceRun - level9End) % hackingDist){
				
				// Past level9End, the hacking piece fills the last 31 distance units of each
				// hackingDist cycle. With level9End 8200 and hackingDist 1000, a run of 9175 gives
				// a remainder of 975, which is above 969.
				Destroy(previousLevelPiece);
				previousLevelPiece = currentLevelPiece;
				currentLevelPiece = (GameObject)Instantiate(hackingPiece,
                                                            new Vector3(
                                                                    currentLevelPiece.transform.position.x + 63.6213f + largePre, 
                                                                    currentLevelPiece.transform.position.y, 
                                                                    currentLevelPiece.transform.position.z),
                                                             Quaternion.identity);
                
                largePre = 0;
			}
			else if(GetDistance(level) - 32 < UI.distanceRun){
				
				// Within 32 units before the current band's end, a hacking piece is placed. In
				// level 2, whose end is 500, any run above 468 qualifies. Level 10 maps to
				// int.MaxValue, so this branch does not fire there.
				Destroy(previousLevelPiece);
				previousLevelPiece = currentLevelPiece;
				currentLevelPiece = (GameObject)Instantiate(hackingPiece,
                                                            new Vector3(
                                                                    currentLevelPiece.transform.position.x + 63.6213f + largePre, 
                                                                    currentLevelPiece.transform.position.y, 
                                                                    currentLevelPiece.transform.position.z),
                                                             Quaternion.identity);                


                largePre = 0;
			}
			else{
                
				
                Object obj;
				
                if(testMode){
                    obj = tests[Random.Range(0, tests.Length)];
                }
                else{

                    //Explaination of this mess:
                    //obj = levelPrefabs[levelArrayIndex].levels[random did array index];
                    //levelArrayIndex = current level
                    //random did array index = random clip of current levels pool
                    obj = levelPrefabs[0].levels[Random.Range(0, levelPrefabs[0].levels.Length)];
                    
                    // Each band below the current level redraws a piece when its pool is not
                    // empty. The pick that survives therefore comes from the highest non-empty
                    // pool below index level. levelPrefabs needs at least level entries.
                    for(int i = 0; i < level; i++){
                        if(levelPrefabs[i].levels.Length > 0){
                            obj = levelPrefabs[i].levels[Random.Range(0, levelPrefabs[i].levels.Length)];
                        }
                    }
                }

                    
                    // The old previous piece is removed at once, before the chain shifts.
                    DestroyImmediate(previousLevelPiece);
                    previousLevelPiece = currentLevelPiece;
                    currentLevelPiece = (GameObject)Instantiate(obj, 
                                                                new Vector3(
                                                                    currentLevelPiece.transform.position.x + 63.6213f + largePre, 
                                                                    currentLevelPiece.transform.position.y, 
                                                                    currentLevelPiece.transform.position.z),
                                                                    Quaternion.identity);

                    // The name test marks large pieces that need 63 more units before the next
                    // piece.
                    if(obj.name[0] == 'L' || obj.name[0] == 'l'){
                            largePre = 63;
                    }
                    else{
                        largePre = 0;
                    }

                if (combot != null)
                {
                    CompanionBot.coins.AddRange(currentLevelPiece.GetComponentsInChildren<CollectCoin>());
                }

                
				
			}
		}
	}

    /// <summary>
    /// Level 0 gives 0 and 1 to 9 give their end distances. Level 10 and any other value have no
    /// end, as past level9End the hacking pieces come every hackingDist.
    /// </summary>
    public int GetDistance(int level){
        switch (level)
        {
            case 0:
                return 0;
            case 1:
                return level1End;
            case 2:
                return level2End;
            case 3:
                return level3End;
            case 4:
                return level4End;
            case 5:
                return level5End;
            case 6:
                return level6End;
            case 7:
                return level7End;
            case 8:
                return level8End;
            case 9:
                return level9End;
            default:
                return int.MaxValue;
        }
    }
}
