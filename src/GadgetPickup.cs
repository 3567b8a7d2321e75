/*
 * Spawns a collect particle and destroys the pickup once the player, found by the MainCharacter
 * tag, reaches or passes its x position.
 */
using UnityEngine;

public class GadgetPickup : MonoBehaviour {

    public int gadgetID;

    public GameObject collectParticle;

    private GameObject player;
    
    

	// Use this for initialization
	void Start () {
        player = GameObject.FindWithTag("MainCharacter");
        
	}
	
	// Update is called once per frame
	void Update () {
        if (player.transform.position.x >= transform.position.x)
        {
            Instantiate(collectParticle, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
	}
}
