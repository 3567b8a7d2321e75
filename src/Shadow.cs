/*
 * Keeps a shadow under the player. Its x and z follow the player, and its y sits 0.2 above the
 * last Floor hit below, which is held when none is found. Its scale comes from the static scale
 * field.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {
	
	private GameObject player;
	
	public static float scale;
    // Use this for initialization
    void Start () {
		scale = 1.5f;
		player = GameObject.Find("Player");
    }
	
	float yPos;
	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		if(Physics.Raycast(player.transform.position, -Vector3.up, out hit) && hit.collider.tag == "Floor"){
			yPos = hit.collider.transform.position.y;
		}
		transform.position = new Vector3(player.transform.position.x, yPos + 0.2f, player.transform.position.z);
		transform.localScale = new Vector3(scale, scale, scale);
    }
}
