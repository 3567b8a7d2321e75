using UnityEngine;

/// <summary>
/// Draws a pulsing gadget icon over this object when the current gadget can interact with it from
/// where the player stands.
/// </summary>
public class ScreenPos : MonoBehaviour {

	public Vector2 screenPos;
	public Vector3 offset;
	public Texture2D hitIcon;
	private Camera mainCamera;
	private GameObject player;
	private float scale = 50f;
	private bool scaleUp = true;

	// Use this for initialization
	void Start () {
		// Camera.main and the tagged player are cached once; if either is missing, Update and
		// OnGUI will throw.
		mainCamera = Camera.main;	
		player = GameObject.FindGameObjectWithTag ("MainCharacter");
	}

	void Awake () {
		useGUILayout = false;
	}

	// Update is called once per frame
	void Update () {
		//gets position based on world to screen pos with offset if needed
		screenPos = mainCamera.WorldToScreenPoint (transform.position + offset);

		//icon scale changes over time
		if (scaleUp) {
			// Scale oscillates between about 50 and 100 pixels at 50 per second, so one
			// grow-shrink cycle takes roughly two seconds.
			scale += 50f * Time.deltaTime;
		} else {
			scale -= 50f * Time.deltaTime;
		}

		if (scale > 100f) {
			scaleUp = false;
		}

		if (scale < 50f) {
			scaleUp = true;
		}
	}

	void OnGUI(){
		//Checks if in menu and if player is dead and if current gadget icon is used and what the gadget icon should be and if gameobject has correct tag
		//checks if player is close enough to interact with gadget object
		//checks if in firstperson view and player is on correct side of gadget
		if (!MainMenu3.inMenu && !PlayerController2.dead && GadgetHandler.currentGadget == GadgetHandler.firstGadget && UI.coolDownTimerOne >= GadgetHandler.firstGadget.cooldownTime && !CameraController.firstPersonView && GadgetHandler.currentGadget.interactTags.Contains(gameObject.tag) && Vector3.Distance(transform.position, player.transform.position) < GadgetHandler.currentGadget.distance) {
			// The icon is shown only when the object is at or to the right of the player, and
			// never for the Baton.
			if (transform.position.x >= player.transform.position.x && GadgetHandler.currentGadget.name != "Baton") {
					GUI.color = Color.white;
					// Screen y is flipped because WorldToScreenPoint measures from the bottom
					// while GUI rects measure from the top; subtracting half the scale centres the
					// icon on the point.
					GUI.DrawTexture (new Rect (screenPos.x - scale / 2, Screen.height - screenPos.y - scale / 2, scale, scale), GadgetHandler.currentGadget.gadgetIcon);
			}
		}
	}
}
