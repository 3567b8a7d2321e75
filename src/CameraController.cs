/*
 * Moves the camera toward a focus object each frame using per-axis linear interpolation, and only
 * starts once the focus has caught up with the camera. Static flags, set from other scripts such
 * as the platform trigger, pick a takedown close-up, a fixed first-person height or the side view.
 * The branch that runs also writes Time.timeScale from UI.time. A shake pass jitters the pose
 * around a smoothed centre until its intensity runs out.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {	
	
	bool follow;
	public GameObject guardObjects;
	public GameObject[] allScreenObjects;
	public static float cameraOffsetY; //this must be static
	public static float cameraOffsetX; //this must be static
	
	private float newCameraOffsetY;
	private float newCameraOffsetX;
	
	public GameObject focusObject;
	public Vector3 cameraOffset;
	public float lerpSpeed;
	public static bool firstPersonView;
	public static bool shake;
	public static Vector3 originPosition;
	public static Quaternion originRotation;
	
	
	public static bool onLowerPlatform;
	bool backTonormalFloor;
	
	
	float shakeTimer;
	float shake_decay = 1.0f;
	float shake_intensity = 0.3f;
	
	public static bool guardTakedown = false;
	
	
	/// <summary>
	/// Static fields outlive a scene load, so they are reset here for each new scene.
	/// </summary>
	void Start() {
		onLowerPlatform = false;
		backTonormalFloor = true;
		firstPersonView = false;
		lerpSpeed = 3;
		// These are gathered once, so objects tagged later are not included.
		allScreenObjects = GameObject.FindGameObjectsWithTag("HitInteraction");
		guardTakedown = false;
	}
	
	void Update() {
		if (follow) {
			if (UI.showPauseMenu) {
				AudioListener.pause = true;
			} else {
				AudioListener.pause = false;
			}
			
			// Each Lerp covers lerpSpeed times deltaTime of the remaining gap: at speed 3 and 0.02
			// s per frame, that is 6% per frame. This smoothed point is the centre the shake
			// jitters around.
			originPosition = new Vector3(
						Mathf.Lerp(transform.position.x, focusObject.transform.position.x + cameraOffset.x, lerpSpeed * Time.deltaTime),
						Mathf.Lerp(transform.position.y, cameraOffsetY + cameraOffset.y, lerpSpeed*Time.deltaTime),
						Mathf.Lerp(transform.position.z, focusObject.transform.position.z + cameraOffset.z, lerpSpeed*Time.deltaTime));
			
			if (shake) {
				
				//apply camera shake
				shakeTimer += 1.0f * Time.deltaTime;
				transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
				// At intensity 0.3 the w component shifts by at most 0.06.
				transform.rotation = new Quaternion(originRotation.x, originRotation.y, originRotation.z, originRotation.w + Random.Range(-shake_intensity, shake_intensity) *.2f);
				shake_intensity -= shake_decay * Time.deltaTime;

				// Intensity falls by shake_decay per second, and once it goes negative it is
				// refilled for the next shake.
				if (shake_intensity < 0) {
					shake_intensity = 0.5f;
					shake = false;
				}
			}
			
			if (!MainMenu3.inMenu || Application.loadedLevelName == "Tutorial Level") {
				if (guardTakedown && GadgetHandler.currentGadget.name == "Baton") {
					Time.timeScale = UI.time;
					transform.position = new Vector3(
						Mathf.Lerp(transform.position.x, focusObject.transform.position.x + 3, lerpSpeed * Time.deltaTime),
						Mathf.Lerp(transform.position.y, 2, lerpSpeed*Time.deltaTime),
						Mathf.Lerp(transform.position.z, focusObject.transform.position.z-4, lerpSpeed*Time.deltaTime));
				} else {
					guardObjects = GameObject.FindGameObjectWithTag("Guard");
					if (Input.GetMouseButtonDown(0)) {
					}
					if (firstPersonView) {
						Time.timeScale = UI.time;
						transform.position = new Vector3(focusObject.transform.position.x, focusObject.transform.position.y + 2, focusObject.transform.position.z);
					} else {
						Time.timeScale = UI.time;
						// The lower-platform view aims 6 units lower and closes height and depth
						// at rate 10, faster than lerpSpeed 3.
						if (onLowerPlatform) {
							transform.position = new Vector3(
								Mathf.Lerp(transform.position.x, focusObject.transform.position.x + cameraOffset.x, lerpSpeed * Time.deltaTime),
								Mathf.Lerp(transform.position.y, cameraOffsetY + cameraOffset.y - 6, 10 * Time.deltaTime),
								Mathf.Lerp(transform.position.z, 33.50432f, 10 * Time.deltaTime));
						} else {
							transform.position = new Vector3(
								Mathf.Lerp(transform.position.x, focusObject.transform.position.x + cameraOffset.x, lerpSpeed * Time.deltaTime),
								Mathf.Lerp(transform.position.y, cameraOffsetY + cameraOffset.y, lerpSpeed*Time.deltaTime),
								Mathf.Lerp(transform.position.z, 33.50432f, 10*Time.deltaTime));
						}
					}
				}
			}
		} else {
			// follow starts false; with camera x at 10 and offset x at 5, following begins when
			// the focus reaches x 5.
			if (focusObject.transform.position.x >= transform.position.x - cameraOffset.x) {
				follow = true;
			}	
		}
	}
	
	/// <summary>
	/// Records the current pose as the shake centre and refills intensity; shake must also be set
	/// true for Update to run the effect.
	/// </summary>
	void Shake() {
		originPosition = transform.position;
		originRotation = transform.rotation;
		shake_intensity = .3f;
		// At 1.0 per second, 0.3 takes 0.3 s to reach zero.
		shake_decay = 1.0f;
	}
}
