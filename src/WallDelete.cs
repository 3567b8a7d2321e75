using UnityEngine;

public class WallDelete : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){

		// Matches by object name, so renaming the wall piece in the scene stops this cleanup.
		if(other.name == "WallPlaneStart")
		{
			
			Debug.Log ("Wall");
			
			// Both the touching wall piece and this trigger are destroyed together.
			Destroy (other.gameObject);
			Destroy (gameObject);
		}
	}
}
