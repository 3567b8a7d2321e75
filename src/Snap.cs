using UnityEngine;

public class Snap : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	[ExecuteInEditMode]
	Vector3 pos;
	// Update is called once per frame
	void Update () {
		// Stores the position each frame; nothing else reads it here.
		pos = transform.position;
	}
}
