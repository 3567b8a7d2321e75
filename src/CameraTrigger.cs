/*
 * Tells the camera whether the player has entered a lower-platform zone.
 */
using UnityEngine;

public class CameraTrigger : MonoBehaviour {
	public bool CameraChange;
	
	void OnTriggerEnter(Collider col) {
		if (col.name == "Player") {
			CameraController.onLowerPlatform = CameraChange;
		}
	}

}
