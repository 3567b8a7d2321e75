/*
 * Alternates steam between two pipes: SteamOne bursts while on is true and timeOn runs down, then
 * SteamTwo bursts while timeOff runs down, after which both reset to five seconds. Only the first
 * object of each group has its collider switched; the rest only emit.
 */
using UnityEngine;

public class SteamGasTwoPipe : MonoBehaviour {

	
	public float timeOff;
	public float timeOn;

	public bool on;

	// Use this for initialization


	public GameObject[] SteamOne;
	public GameObject[] SteamTwo;

	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(MainMenu3.inMenu == false)
		{
			if(LevelGeneration.steamOn == true)
			{
				if(on == true)
				{
					// The collider lags the emission: from a reset of 5, emission runs from 5 down
					// to 1.5 but the collider only from 4 down to 1.5, so the steam is visible for
					// one second before it can kill.
					if(timeOn <= 4)
					{
						SteamOne[0].collider.enabled = true;
					}
		
					else
					{				
						SteamOne[0].collider.enabled = false;
					}
		
					foreach (GameObject particle in SteamOne)
					{
						particle.particleSystem.enableEmission = true;
					}
		
					timeOn -= 1 * Time.deltaTime;
					// This check must come after the enables above so that it overrides them every
					// frame for the last 1.5 seconds, leaving a quiet gap before the other pipe
					// starts.
					if(timeOn <= 1.5f)
					{
						SteamOne[0].collider.enabled = false;
						foreach (GameObject particle in SteamOne)
						{
							particle.particleSystem.enableEmission = false;
						}
					}
				
					if(timeOn <= 0)
					{		
						on = false;
					}
				}
		
				else
				{
					if(timeOff <= 4)
					{
						SteamTwo[0].collider.enabled = true;
					}
					
					else
					{			
						SteamTwo[0].collider.enabled = false;
					}

					foreach (GameObject particle in SteamTwo)
					{
						particle.particleSystem.enableEmission = true;
					}

					timeOff -= 1 * Time.deltaTime;
						if(timeOff <= 1.5f)
						{
							SteamTwo[0].collider.enabled = false;
							foreach (GameObject particle in SteamTwo)
							{
								particle.particleSystem.enableEmission = false;
							}
						}
						
						if(timeOff <= 0)
						{
							timeOn = 5;
							timeOff = 5;
							on = true;
						}
				

				}
			}
			else
			{
				SteamOne[0].collider.enabled = false;
				SteamTwo[0].collider.enabled = false;
				
				foreach (GameObject particle in SteamOne)
				{
					particle.particleSystem.enableEmission = false;
				}

				foreach (GameObject particle in SteamTwo)
				{
					particle.particleSystem.enableEmission = false;
				} 
			}
		}
	}
}
