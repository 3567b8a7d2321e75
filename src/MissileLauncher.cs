/*
 * Runs the missile barrage that SecurityCamera raises through the static alert flag. While alert
 * holds, a full-screen overlay is shown and Barrage switches off blockers, lasers and steam. It
 * then fires a random number of missiles at random intervals ahead of the player. Once all are
 * fired and the last one is gone, it clears alert and the camera detection and switches the
 * hazards back on. Nothing advances while a menu or hacking is active.
 */
using UnityEngine;

public class MissileLauncher : MonoBehaviour {
    public GameObject missile;
    public float missileTimer;
    private GameObject player;
    public float missileTime = 10;

    private GameObject currentMissile;

    private float counter, sinceLastMissile;

    public static bool alert;

    private int amountMissiles, missilesFired;
    private float nextMissileDelay;

    private GameObject sceneLight;

    public GUITexture alertTexture;

    // Use this for initialization
    void Start()
    {
        alertTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        alert = false;
        if(missile == null)
            missile = (GameObject)Resources.Load("Prefabs/Traps/Missile");

        player = GameObject.FindWithTag("MainCharacter");
        // The integer Random.Range excludes 6, so a barrage has 1 to 5 missiles; the count is
        // rerolled every frame while there is no alert.
        amountMissiles = Random.Range(1, 6);
    }

    // Update is called once per frame
    void Update()
    {
		if(!MainMenu3.inMenu && !Hacking.isHacking)
		{
	        if (alert)
	        {
	            alertTexture.enabled = true;
	            Barrage();
	        }
	        else
	        {
	            alertTexture.enabled = false;
	            amountMissiles = Random.Range(1, 6);
	        }
		}
    }

    //Bomb Barrage
    void Barrage()
    {
		if(!MainMenu3.inMenu && !Hacking.isHacking)
		{
	        LevelGeneration.blockerOn = false;
	        LevelGeneration.laserOn = false;
	        LevelGeneration.steamOn = false;
	        sinceLastMissile += Time.deltaTime;
	        if (missilesFired < amountMissiles)
	        {
	            // nextMissileDelay starts at 0, so the first missile fires on the first barrage
	            // frame; later ones wait 1.5 to 4 seconds.
	            if (nextMissileDelay < sinceLastMissile)
	            {
	                // Spawns 61 units ahead of the player at an integer height from 2 to 6. A yaw
	                // of 270 turns the missile's forward axis to -x, toward the player.
	                currentMissile = (GameObject)MonoBehaviour.Instantiate(missile, new Vector3(player.transform.position.x + 61, Random.Range(2, 7), player.transform.position.z), Quaternion.Euler(new Vector3(0, 270, 0)));
	                missilesFired++;
	                nextMissileDelay = Random.Range(1.5f, 4);
	                sinceLastMissile = 0;
	            }
	        }
	        else if (currentMissile == null)
	        {
	            // Reached once every missile has been fired and the last one has been destroyed,
	            // because Unity compares destroyed objects equal to null.
	            missilesFired = 0;
	            nextMissileDelay = 0;
	            alert = false;
	            SoundManager.updateVolume = true;
	            LevelGeneration.blockerOn = true;
	            LevelGeneration.laserOn = true;
	            LevelGeneration.steamOn = true;
	            SecurityCamera.detectedPlayer = false;
	        }
		}
    }
}
