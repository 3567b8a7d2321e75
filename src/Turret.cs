/*
 * Runs a turret that, when the main character enters its trigger, turns the directional light red,
 * swaps its own texture, fires one bullet from the Shoot point and, five seconds later, sets the
 * light back to grey. The static detectedPlayer is shared by every turret, so while one detection
 * lasts, no turret fires again.
 */
using UnityEngine;

public class Turret : MonoBehaviour {

	public GameObject Bullet;
	public GameObject Shoot;
	public GameObject AnimTurret;
	private GameObject player;
	public float playerDis;
	// Zero until this turret sees the player, so only the turret that saw him times the detection.
	private float detectionTimer;
	public Texture2D detectedTexture;
	public GameObject lightField;
	private GameObject sceneLight;
	public static bool detectedPlayer;
	public bool destroyed;
	// Use this for initialization
	void Start () {
		sceneLight = GameObject.Find ("Directional light");
		detectedPlayer = false;
		player = GameObject.FindWithTag("MainCharacter");
	}
	
	// Update is called once per frame
	void Update () {

		playerDis = transform.position.x - player.transform.position.x;

		// A positive playerDis means the turret is further along x than the player; Close plays at
		// four times speed while that gap is between 1 and 6 units.
		if(playerDis < 6 && playerDis > 1)
		{
			AnimTurret.animation["Close"].speed = 4;
			AnimTurret.animation.Play("Close");
		}
		if(detectedPlayer == true && detectionTimer > 0)
		{
			detectionTimer -= 1 * Time.deltaTime;
			if(detectionTimer <= 0)
			{
				detectedPlayer = false;
				sceneLight.light.color = new Color32(66,66,66,255);
			}
		}
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		
		if(detectedPlayer == false && destroyed != true && other.tag == "MainCharacter" && PlayerController2.activeCameo != true)
		{
			
			detectedPlayer = true;
			detectionTimer = 5;
			sceneLight.light.color = new Color32(150,43,43,255);
			renderer.material.mainTexture = detectedTexture;
						
			Instantiate(Bullet, Shoot.transform.position, Shoot.transform.rotation);
			
		}
		
		else
		{

		}

	}
	
	
}
