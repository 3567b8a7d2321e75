/*
 * Flies forward 20 units per second and loads scene index 3 when it touches the main character.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {
	
	GameObject player;

	void Start () {
		player = GameObject.FindWithTag("MainCharacter");
	}
	
	void Update () {
		transform.Translate(Vector3.forward * 20 * Time.deltaTime);
	}
	
	void OnTriggerEnter(Collider col) {
		if (col.gameObject == player) {
			Application.LoadLevel(3);
		}
	}
}
