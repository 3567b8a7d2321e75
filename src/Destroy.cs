using UnityEngine;

public class Destroy : MonoBehaviour {
	
	private GameObject player;
	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("MainCharacter");
	}
	
	// Update is called once per frame
	void Update () {
		// The parent level piece is removed once the player is 65 units past this marker.
		if(player.transform.position.x > transform.position.x + 65){
			Destroy(transform.parent.gameObject);
		}
	}
}
