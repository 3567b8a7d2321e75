/*
 * Models a sound as a sphere around a fixed point whose radius grows by the spread speed each
 * second while the timer is below it, drawn as a gizmo.
 */
using UnityEngine;

[System.Serializable]
public class SoundSystem : MonoBehaviour {

	private Vector3 _soundPos;
	private float _soundDistance;
	private float _distanceTimer;
	private float _soundSpreadSpeed;

	public SoundSystem(Vector3 soundPos, float soundDistance, float soundSpreadSpeed) {
		_soundPos = soundPos;
		_soundDistance = soundDistance;
		_soundSpreadSpeed = soundSpreadSpeed;
	}

	void Update () {
		if (_distanceTimer < _soundDistance) {
			_soundDistance += _soundSpreadSpeed * Time.deltaTime;
		}
	}

	void OnDrawGizmos () {
		Gizmos.DrawWireSphere (_soundPos, _soundDistance);
	}
}
