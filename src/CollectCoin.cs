/*
 * Collects a world coin once the player is within 1.5 units. It plays the player's sound, spawns a
 * GUI coin icon at the coin's screen position and destroys the coin.
 */
using UnityEngine;

public class CollectCoin : MonoBehaviour {
	
	GameObject player;
	
	public GameObject collectParticle;

	GameObject tapCoinObj;
	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("MainCharacter");

		tapCoinObj = Resources.Load("Prefabs/Environment/TapCoin_Icon") as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if(Vector3.Distance(transform.position, player.transform.position) < 1.5f){
			Collect();
		}
	}
	
	public void Collect(){
		player.audio.Play();
		GameObject icon = Instantiate(tapCoinObj, new Vector3(0,0,0), Quaternion.identity ) as GameObject;;
		// The icon starts 20 pixels left of and below the coin's screen point and is 30 pixels
		// square.
		icon.guiTexture.pixelInset = new Rect(Camera.main.WorldToScreenPoint(transform.position).x - 20, Camera.main.WorldToScreenPoint(transform.position).y - 20, 30,30);
		Destroy(this.gameObject);
	}
}
