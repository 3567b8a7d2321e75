/*
 * Runs a clone with its running animation forward 15 units per second until lifeTime elapses, then
 * spawns a death particle 2 units up and destroys the clone.
 */
using UnityEngine;

public class CloneHandler : MonoBehaviour {

	public float lifeTime;
	float lifeTimer;

	void Start () {
		gameObject.GetComponentInChildren<Animator>().SetBool("Running", true);
	}
	
	void Update () {
		lifeTimer += 1.0f * Time.deltaTime;
		if (lifeTimer > lifeTime) {
			Instantiate(Resources.Load("Particles/Death Particle"), transform.position + new Vector3(0, 2, 0), Quaternion.identity);
			Destroy(gameObject);
		}
		transform.Translate(Vector3.forward * 15 * Time.deltaTime);
	}
}
