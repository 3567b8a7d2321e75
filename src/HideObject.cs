using UnityEngine;

public class HideObject : MonoBehaviour {
	
	public GameObject HidePosition;
	
	private GameObject player;
	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("MainCharacter");
	}
	
	// Update is called once per frame
	void Update () {
		// Same 65 unit cleanup rule as the level pieces, but it removes only this object.
		if(player.transform.position.x > transform.position.x + 65){
			Destroy(this.gameObject);
		}
	}
}
