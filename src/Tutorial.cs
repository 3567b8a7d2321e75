/*
 * Shows a four-step first-run tutorial along the player's route. While showTutorial is false,
 * Update calls GetPlayerPos, which opens the current step once the player passes its x position.
 * While it is true, DrawTutorial shows and moves the icons and stops the character's first child
 * animation, OnGUI writes the step's instruction, and the step's gesture moves currentTutorial on.
 * Start must run first, since every position uses aspectRatio.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	// Use this for initialization
	public GUISkin customSkin;
	public float handMovementX;
	public float handMovementY;
	public float HandIconY;
	public GUITexture[] tutorialIcons;
	public GUITexture background;
	public static int currentTutorial;
	public Vector2 aspectRatio;
	public GameObject player;
	public static bool showTutorial;

	void Start () {
		currentTutorial = 1;
		background.enabled = false;

		// Scales from a 1280 by 800 layout: at 1920 by 1080 this gives (1.5, 1.35), so an inset x
		// of 100 becomes 150.
		aspectRatio = new Vector2(Screen.width/1280f, Screen.height/800f);

		// Insets set in the scene are rescaled once here, so later code that reuses their width
		// and height gets screen-sized values.
		for(int i =0;i<tutorialIcons.Length;i++)
		{
			tutorialIcons[i].pixelInset = new Rect(tutorialIcons[i].pixelInset.x * aspectRatio.x, tutorialIcons[i].pixelInset.y * aspectRatio.y,
			                                       tutorialIcons[i].pixelInset.width * aspectRatio.x, tutorialIcons[i].pixelInset.height * aspectRatio.y);
		}


	}
	
	// Update is called once per frame
	void Update () {
	
		// GetInt returns 0 for a missing key, so the tutorial runs until a nonzero value is stored
		// under it.
		if(PlayerPrefs.GetInt("Tutorial") == 0)
		{
			if(showTutorial == true)
			{
				DrawTutorial(currentTutorial);

				// The gesture a step names ends it: a jump, a slide, then a tap each to hide and
				// unhide. Step 4 has no mark and follows step 3 at once.
				if((currentTutorial == 1 && PlayerController2.jump) || (currentTutorial == 2 && PlayerController2.slide) || (currentTutorial >= 3 && Input.GetMouseButtonDown(0)))
				{
					currentTutorial++;
					// Leaving step 1, 2 or 4 hides the tutorial until GetPlayerPos reopens it;
					// after step 4 currentTutorial is 5, which no position check matches, so it
					// stays hidden.
					showTutorial = currentTutorial == 4;
				}
			}
		
			else
			{
				GetPlayerPos();
				background.enabled = false;
				// tutorialIcons needs at least three entries: the hand at 0 and the icons shown
				// for steps 1 and 2 at 1 and 2.
				tutorialIcons[0].enabled = false;
				tutorialIcons[1].enabled = false;
				tutorialIcons[2].enabled = false;
			}
		}
	}

	void GetPlayerPos()
	{
		// Each step fires once the player passes its x position, and only when currentTutorial
		// already equals that step; Update moves it to the next step.
		if(player.transform.position.x  > -462.0348f && currentTutorial == 1)
		{
			HandIconY = 56 * aspectRatio.x;
			showTutorial = true;
			currentTutorial = 1;
			// Puts the hand at the bottom of the upward sweep that DrawTutorial animates for step
			// 1.
			tutorialIcons[0].pixelInset = new Rect(907 * aspectRatio.x, 56 * aspectRatio.y, tutorialIcons[0].pixelInset.width, tutorialIcons[0].pixelInset.height);
		}

		if(player.transform.position.x  > -424.3549f && currentTutorial == 2)
		{
			HandIconY = 185;
			showTutorial = true;
			currentTutorial = 2;
			tutorialIcons[0].pixelInset = new Rect(907 * aspectRatio.x, 185 * aspectRatio.y, tutorialIcons[0].pixelInset.width, tutorialIcons[0].pixelInset.height);
		}

		if(player.transform.position.x  > -399.7265f && currentTutorial == 3)
		{
			showTutorial = true;
			currentTutorial = 3;
			tutorialIcons[0].pixelInset = new Rect(538 * aspectRatio.x, 265 * aspectRatio.y, tutorialIcons[0].pixelInset.width, tutorialIcons[0].pixelInset.height);
		}



	}

	void DrawTutorial(int index)
	{
		background.enabled = true;
		if(index == 1)
		{
			player.transform.GetChild(0).animation.Stop();
			tutorialIcons[0].enabled = true;
			tutorialIcons[1].enabled = true;
			// handMovementY keeps growing and is added to y every frame, so the hand speeds up: at
			// 60 fps, offsets of about 0.008, 0.017 and 0.025 make it rise 0.05 pixels over three
			// frames, until passing 267 restarts it at 56.
			handMovementY += 0.5f * Time.deltaTime;
			tutorialIcons[0].pixelInset = new Rect(tutorialIcons[0].pixelInset.x ,tutorialIcons[0].pixelInset.y + handMovementY,tutorialIcons[0].pixelInset.width, tutorialIcons[0].pixelInset.height);
			if(tutorialIcons[0].pixelInset.y > 267 * aspectRatio.y)
			{
				tutorialIcons[0].pixelInset = new Rect(907 * aspectRatio.x, 56 * aspectRatio.y ,tutorialIcons[0].pixelInset.width, tutorialIcons[0].pixelInset.height);
				handMovementY = 0;
			}


		}

		if(index == 2)
		{
			player.transform.GetChild(0).animation.Stop();
			tutorialIcons[0].enabled = true;
			tutorialIcons[2].enabled = true;
			handMovementY += 0.5f * Time.deltaTime;
			// Step 2 runs the same accelerating sweep downward, from the 185 set in GetPlayerPos
			// and from 267 after each reset, until y drops under 40.
			tutorialIcons[0].pixelInset = new Rect(907 * aspectRatio.x,tutorialIcons[0].pixelInset.y - handMovementY,tutorialIcons[0].pixelInset.width, tutorialIcons[0].pixelInset.height);
			if(tutorialIcons[0].pixelInset.y < 40 * aspectRatio.y)
			{
				tutorialIcons[0].pixelInset = new Rect(907 * aspectRatio.x, 267 * aspectRatio.y ,tutorialIcons[0].pixelInset.width, tutorialIcons[0].pixelInset.height);
				handMovementY = 0;
			}
		}

		if(index == 3 )
		{
			player.transform.GetChild(0).animation.Stop();
			tutorialIcons[0].enabled = true;
		}
		if(index == 4)
		{
			player.transform.GetChild(0).animation.Stop();
			tutorialIcons[0].pixelInset = new Rect(700 * aspectRatio.x, 265 * aspectRatio.y ,tutorialIcons[0].pixelInset.width, tutorialIcons[0].pixelInset.height);
			tutorialIcons[0].enabled = true;
		}
	}

	void OnGUI()
	{
		GUI.skin = customSkin;
		GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		// Font size follows screen width: 18 at 1280 wide, 27 at 1920.
		GUI.skin.label.fontSize = (int)(18 * aspectRatio.x);
		GUI.color = new Color32(49,169,214,255);
		
		if(showTutorial == true)
		{
			if(currentTutorial == 1)
			{
				GUI.Label(new Rect(840 * aspectRatio.x,740 * aspectRatio.y,250 * aspectRatio.x,60 * aspectRatio.y), "Swipe up to Jump");
			}

			if(currentTutorial == 2)
			{
				GUI.Label(new Rect(840 * aspectRatio.x,740 * aspectRatio.y,500 * aspectRatio.x,60 * aspectRatio.y), "Swipe down to Slide");
			}

			if(currentTutorial == 3)
			{
				GUI.Label(new Rect(840 * aspectRatio.x,740 * aspectRatio.y,500 * aspectRatio.x,60 * aspectRatio.y), "Tap to Hide");
			}	

			if(currentTutorial == 4)
			{
				GUI.Label(new Rect(840 * aspectRatio.x,740 * aspectRatio.y,500 * aspectRatio.x,60 * aspectRatio.y), "Tap to Unhide");
			}
		}



	}

}
