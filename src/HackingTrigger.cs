/*
 * Plays the door object's animation when the player enters this trigger, and plays its sound too
 * unless the effects volume is zero.
 */
using UnityEngine;

public class HackingTrigger : MonoBehaviour {
	
	private GameObject player;
	
	public GameObject doorOBJ;
	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("MainCharacter");
	}
	
	void OnTriggerEnter(Collider col){
		if(col.gameObject == player){
			doorOBJ.animation.Play();
			if(SoundManager.effectsVolume > 0){
				doorOBJ.audio.Play();
			}
		}
	}
}
