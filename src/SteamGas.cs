/*
 * Runs a steam vent that kills the main character on contact. Update switches this object's
 * collider and all listed emitters together on a countdown cycle, and OnTriggerEnter does the
 * killing.
 */
using UnityEngine;

public class SteamGas : MonoBehaviour {

	// Use this for initialization
	public GameObject[] particles;
	public float timeOff;
	public float timeOn;
	public bool on;
	private GameObject player;
	public bool OffandOn;
	void Start () {

		player = GameObject.FindWithTag("MainCharacter");
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(LevelGeneration.steamOn == true)
		{
			// With OffandOn false and steam allowed, nothing here changes, so the collider and
			// emitters keep whatever state they already had.
			if(OffandOn == true)
			{
				if(MainMenu3.inMenu == false)
				{
					if(on == true)
					{
						this.collider.enabled = true;
						foreach (GameObject particle in particles)
						{
							particle.particleSystem.enableEmission = true;
						}
						timeOn -= 1 * Time.deltaTime;

						if(timeOn <= 0)
						{
							on = false;
						}
					}

					else
					{
						foreach (GameObject particle in particles)
						{
							particle.particleSystem.enableEmission = false;
						}
						this.collider.enabled = false;	
						
						timeOff -= 1 * Time.deltaTime;
						
						if(timeOff <= 0)
						{
							// Integer Random.Range excludes its maximum, so a new burst lasts 2 or
							// 3 seconds and the next pause 3 or 4.
							timeOn = Random.Range (2,4);
							timeOff = Random.Range(3, 5);
							on = true;
						}
					}
				}
			}
		}

		else
		{
		
			foreach (GameObject particle in particles)
			{
				particle.particleSystem.enableEmission = false;
			}
			this.collider.enabled = false;	
		
		}
	}
	
	void OnTriggerEnter(Collider col)
	{	
		if(!PlayerController2.immune)
		{
			if (col.gameObject == player)
			{
				
				PlayerController2.Die();
				
			}
		}
	}
}
