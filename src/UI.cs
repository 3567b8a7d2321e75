/*
 * Draws the in-game heads-up display with Unity's immediate-mode GUI and advances a few gameplay
 * timers. Start scales layout to a 1280x800 reference and resets the shared run state. Each frame,
 * Update counts the ability cooldown and the cameo timeout and records distance run. OnGUI then
 * draws the ability indicator, touch buttons, tutorial overlay, hints, pause menu or mission
 * banner, score labels and challenge text. State is exchanged mostly through static fields on this
 * class and on the player, menu, tutorial and mission classes.
 */
using UnityEngine;

public class UI : MonoBehaviour
{
	public GUITexture HUD;
	public GUITexture UIElements;
	public Texture2D ProgressBar;
	public Texture2D ProgressBarUse;
	float progressPercentageOne;
	float progressPercentageTwo;
	public static float coolDownTime;
	public static float coolDownTimer;
	public static float coolDownTimerOne;
	public static float coolDownTimerTwo;
	public static float bootsUseTime;
	public GameObject highestDistance;
	public GUITexture pauseMenuGT;
	private int hintID;
	public static bool inGameHints;
	public GUITexture inGameHintsGT;
	public Texture2D[] inGameHintTextures;
	public GUISkin customSkin;
	public Font[] menuFonts;
	public static int score = 0;
	public static int collectedCoins = 0;
	public static float distanceRun = 0;
	float tempScore;
	/// <summary>
	/// Ratio of the actual screen to the 1280x800 reference layout; every hard-coded GUI rectangle
	/// is multiplied by it.
	/// </summary>
	public static Vector2 aspectRatio;
	public Texture2D[] gadgetTextures;
	Vector3 centrePoint;
	float mouseDist;
	float wheelAngle;
	public Texture2D[] gadgetIcons;
	float GadgetWheelTimer;
	public GameObject mainCharacter;
	Vector3 MainCharacterScreenPos;
	public GUITexture gadgetWheel;
	public static bool showGadgetWheel;
	public static bool tap2Connect;
	public static bool showPauseMenu = false;
	float gadgetWheelSize;
	public float rotation;
	public static float time = 0;
	public GameObject distanceText;
	public Vector3 startPos;
	public Texture2D pauseMenu;
	public float deltaTime;
	float PauseX;

	/// <summary>
	/// Mission banner state: MissionNotification sets these, and OnGUI shows the banner until
	/// missCounter passes its timeline and clears missComp.
	/// </summary>
	public static bool missComp;
	private float missCounter;
	public static string missText;
	public static int missReward;
	public Texture2D tapCoinIcon;
	public GameObject completeParticle;
	public GameObject failParticle;
	private float useTimer = 0;
	private float useTimer2 = 0;
	private float useTime;
	private int gadgetNum;
	private GameObject completeObj;
	public Texture2D[] soundIcons;

	/// <summary>
	/// State for the tap prompt drawn by GadgetTapUI; tapScale grows toward tapScaletoGet and
	/// drives its size, color and font size.
	/// </summary>
	public static bool tapMinigame;
	public static float tapScaletoGet;
	private float tapScale;
	public static bool tapSuccess;
	public Texture2D TapTexture;

	public Texture2D[] touchButtons;
	public Texture2D[] tutorialTextures;
	/// <summary>
	/// abilityTimer counts up while the ability recharges; stealthTimer counts the cameo duration
	/// in Update.
	/// </summary>
	private float abilityTimer = 0;
	public static float stealthTimer;
		// Use this for initialization

		void Awake()
		{
			// Turning off GUILayout lets Unity skip the Layout event, so OnGUI runs fewer times
			// per frame; only fixed-rectangle GUI calls may be used here.
			useGUILayout = false;
		}

		void Start () 
		{
			// For example, a 1920x1200 screen gives (1.5, 1.5) and a 1024x768 screen gives (0.8,
			// 0.96).
			aspectRatio = new Vector2(Screen.width/1280f, Screen.height/800f);
			tapMinigame = false;
			tapScale = 150;
			tapScaletoGet = 350;
			missComp = false;

			time = 1f;
			startPos = mainCharacter.transform.position;
			progressPercentageOne = 100;
			progressPercentageTwo = 100;
			// A pause sets the time scale to 0, and the restart button reloads the scene without
			// resetting it, so this line resumes time after a reload.
			Time.timeScale = 1;
			score = 0;
			collectedCoins = 0;
			tempScore = 0;

			inGameHints = true;
			hintID = 0;
			showPauseMenu = false;       

			if(inGameHintsGT != null)
			{
				// Scales the hint texture's authored inset by the same ratio as all other
				// elements, so it keeps its place on other resolutions.
				inGameHintsGT.pixelInset = new Rect(inGameHintsGT.pixelInset.x*aspectRatio.x, inGameHintsGT.pixelInset.y*aspectRatio.y, inGameHintsGT.pixelInset.width*aspectRatio.x, inGameHintsGT.pixelInset.height*aspectRatio.y);
			}   
	UIElements.pixelInset = new Rect(0*aspectRatio.x, -120*aspectRatio.y, 1280*aspectRatio.x, 110*aspectRatio.y); 
			// Sizes the pause overlay to the full screen and offsets it one screen height
			// downward.
			pauseMenuGT.pixelInset = new Rect(0, -Screen.height, Screen.width, Screen.height);

			if (highestDistance != null)	
			{
				// Moves the best-distance marker to the run's start plus the distance stored for
				// the logged-in user; a missing key yields 0, so the marker sits at the start.
				highestDistance.transform.position = new Vector3(startPos.x + PlayerPrefs.GetInt(Tap2Connect.LoggedUser + "HighestDistance"), highestDistance.transform.position.y, highestDistance.transform.position.z);
			}

			if(MainMenu3.firstGadget != null)
			{
				coolDownTimerOne = MainMenu3.firstGadget.cooldownTime;
			}
		}
	
		// Update is called once per frame
		void Update () 
		{
			// The ability timer only runs while the ability is unavailable and no cameo is active;
			// during a cameo the recharge pauses and the stealth timer runs.
			if(!GadgetHandler.abilityAvailable)
			{
				if(!PlayerController2.activeCameo)
				{
					abilityTimer += 1 * Time.deltaTime;
					if(abilityTimer > MainMenu3.ability.cooldownTime)
					{
						GadgetHandler.abilityAvailable = true;
						abilityTimer = 0;
					}
				}
				else
				{
					stealthTimer += 1 * Time.deltaTime;
					// After 3 seconds of cameo, every body part gets the Mobile/Diffuse shader
					// again and the cameo flag is cleared.
					if(stealthTimer > 3)
					{
						for(int i = 0; i < GameObject.Find("Player").GetComponent<PlayerController2>().bodyParts.Length; i++)
						{
							GameObject.Find("Player").GetComponent<PlayerController2>().bodyParts[i].renderer.material.shader = Shader.Find("Mobile/Diffuse");
						}
						PlayerController2.activeCameo = false;
					}
				}
			}

			if(!MainMenu3.inMenu && !PlayerController2.dead)
			{
				// The statistic gets the floored distance before it is recomputed below, so it
				// trails the displayed value by one frame.
				Statistics.currentRun.num = (int)Mathf.Floor(distanceRun);
				// Distance is half the straight-line distance from the start point, e.g. a player
				// 100 units away shows 50 m.
				distanceRun = Vector3.Distance(startPos, mainCharacter.transform.position)/2;
				
			}
			else
			{
				HUD.enabled = false;
			}
		}

		/// <summary>
		/// On success the old mission's reward is copied for display; on failure only the text
		/// changes. OnGUI compares missText against "Mission Failed", so both strings must stay in
		/// step.
		/// </summary>
		public static void MissionNotification(Mission oldMiss, Mission newMiss, bool failed)
		{
			missComp = true;
			if(!failed)
			{
				missText = "Mission Completed";
				missReward = oldMiss._reward;
			}
			else
			{
				missText = "Mission Failed";
			}
		}

		void OnGUI()
		{
			if(!MainMenu3.inMenu && !PlayerController2.dead)
			{
				if(GadgetHandler.abilityAvailable)
				{
					if(!showPauseMenu)
					{
						// While the ability is ready, "READY!" is drawn in green above the full
						// indicator texture.
						GUI.skin.label.font = menuFonts[0];
						GUI.color = new Color32(153,204,000,255);
						GUI.skin.label.fontSize = (int)(25 * aspectRatio.x);
						GUI.skin.label.alignment = TextAnchor.MiddleCenter;
						GUI.Label(new Rect(0*aspectRatio.x, 0*aspectRatio.y, 110*aspectRatio.x, 45*aspectRatio.y), "READY!");  
						GUI.color = Color.white;
						GUI.DrawTexture(new Rect(-1*aspectRatio.x, 24*aspectRatio.y, 110*aspectRatio.x, 110*aspectRatio.y), gadgetTextures[0]);
					}

				}
				else
				{
					if(!showPauseMenu)
					{
						GUI.skin.label.font = menuFonts[0];
						GUI.color = new Color32(153,204,000,255);
						GUI.skin.label.fontSize = (int)(25 * aspectRatio.x);
						GUI.skin.label.alignment = TextAnchor.MiddleCenter;
						// Countdown rounds up to whole seconds: with a 10 s cooldown and
						// abilityTimer at 3.4, floor(6.6)+1 gives "7s".
						GUI.Label(new Rect(0*aspectRatio.x, 0*aspectRatio.y, 110*aspectRatio.x, 45*aspectRatio.y), Mathf.FloorToInt(MainMenu3.ability.cooldownTime - abilityTimer)+1 + "s");  
						GUI.color = Color.white;
						// The charge texture's height grows with progress, e.g. 3.4 of 10 seconds
						// gives 72*0.34 = 24.5 reference pixels.
						GUI.DrawTexture(new Rect(18*aspectRatio.x, 43*aspectRatio.y, 72*aspectRatio.x, 72*(abilityTimer/MainMenu3.ability.cooldownTime)*aspectRatio.y), gadgetTextures[1]);
					}

				}
				
				if(!showPauseMenu)
				{
					GUI.DrawTexture(new Rect(20*aspectRatio.x, 40*aspectRatio.y, 72*aspectRatio.x, 72*aspectRatio.y), MainMenu3.ability.abilityIcon);
				}

				// Draw order matters in immediate-mode GUI: elements drawn later appear on top, so
				// the mission banner, score labels and challenge text overlay the touch buttons
				// and tutorial.
				TouchControls();

				TutorialUI();

				if(inGameHints && inGameHintsGT != null)
				{
					inGameHintsGT.enabled = true;
					inGameHintsGT.texture = inGameHintTextures[hintID];
					GameHints();
				}
				else if(inGameHintsGT != null)
				{
					inGameHintsGT.enabled = false;
				}

				if(showPauseMenu)
				{
					pauseMenuGT.enabled = true;
					// Time scale is forced to 0 on every GUI pass while paused; the pause menu's
					// resume and main-menu buttons set it back to 1.
					Time.timeScale = 0;
					PauseMenu();

					Camera.main.GetComponent<BlurEffect>().enabled = true;
				}
				else
				{
					if(missComp)
					{
						// The particle effect and sound start only once per banner because
						// completeObj stays set until the banner ends. Parenting to the main
						// camera keeps the effect on screen as the camera moves.
						if (completeObj == null)
						{
							audio.Play();
							if(missText == "Mission Failed")
							{
								completeObj = Instantiate(failParticle, GameObject.Find("Player").transform.position + new Vector3(5.5f, 7f, -1), Quaternion.identity) as GameObject;
							}
							else
							{
								completeObj = Instantiate(completeParticle, GameObject.Find("Player").transform.position + new Vector3(5.5f, 7f, -1), Quaternion.identity) as GameObject;
							}
							completeObj.name = "MissionCompleteParticle";
							completeObj.transform.parent = Camera.main.transform;	
						}

						
						// Banner timeline in seconds: 0 to 3 slide in, 3 to 8 hold, 8 to 10.9
						// slide out, then the banner is cleared and the counter reset.
						missCounter += Time.deltaTime; 
						float missY = -50;

						if(missCounter <3)
						{
							missY = -50*(1-missCounter/3)*aspectRatio.y;
						}
						else if(missCounter > 3 && missCounter < 8)
						{
							missY = 0;	

						}
						else if(missCounter <10.9f)
						{
							missY = -50*(missCounter-8)/3*aspectRatio.y;	
						}
						else
						{
							missY = -50;	
							missComp = false;
							missCounter = 0;
						}

						GUI.skin.label.font = menuFonts[0];
						GUI.skin.label.fontSize = Mathf.FloorToInt(25 * aspectRatio.y);
						GUI.color = new Color32(239,239,239,255);
						GUI.skin.label.alignment = TextAnchor.UpperCenter;
						GUI.Label(new Rect(0*aspectRatio.x, 45*aspectRatio.y, 1280*aspectRatio.x, 100*aspectRatio.y), missText);
						
						GUI.color = Color.white;
						GUI.DrawTexture(new Rect(600*aspectRatio.x, 80*aspectRatio.y, 30*aspectRatio.x,30*aspectRatio.y), tapCoinIcon);
						GUI.color = new Color32(253,194,051,255);
						GUI.skin.label.alignment = TextAnchor.UpperLeft;
						GUI.Label(new Rect(640*aspectRatio.x, 75*aspectRatio.y, 1280*aspectRatio.x, 100*aspectRatio.y), "" + missReward);
					}
					else
					{
						// Without a banner, any leftover particle object is destroyed and the
						// current mission's title and progress are shown instead.
						Destroy(completeObj);
						completeObj = null;
						Mission currMission = MissionHandler.currMiss;

						GUI.skin.label.font = menuFonts[0];
						GUI.skin.label.fontSize = Mathf.FloorToInt(25 * aspectRatio.y);
						GUI.color = new Color32(239,239,239,255);
						GUI.skin.label.alignment = TextAnchor.UpperCenter;
						GUI.Label(new Rect(0*aspectRatio.x, 45*aspectRatio.y, 1280*aspectRatio.x, 100*aspectRatio.y), currMission._missionTitle);

						GUI.skin.label.font = menuFonts[0];
						GUI.skin.label.fontSize = Mathf.FloorToInt(25 * aspectRatio.y);
						
						// Checks run in order, so a later match overrides an earlier color; a
						// title containing both "Run" and "coin" shows in gold. Contains is
						// case-sensitive.
						if(currMission._missionTitle.Contains("Run"))
						{
							GUI.color = new Color32(088,193,241,255);

						}
						if (currMission._missionTitle.Contains("Shoot")|| currMission._missionTitle.Contains("Kill"))
						{
							GUI.color = new Color32(255,068,068,255);
						}
						if (currMission._missionTitle.Contains("coin"))
						{
							GUI.color = new Color32(253,194,051,255);
						}
						// Progress is measured from the mission's start value, e.g. start 200, end
						// 700, stat 450 shows "250/500".
						GUI.Label(new Rect(0*aspectRatio.x, 75*aspectRatio.y, 1280*aspectRatio.x, 100*aspectRatio.y), currMission._stat.num - currMission._startNum + "/" + (currMission._endNum - currMission._startNum));
					}

					
					Camera.main.GetComponent<BlurEffect>().enabled = false;
					HUD.enabled = true;
					pauseMenuGT.enabled = false;

					// PauseX moves back toward 0 at 486 units per second while unpaused and is
					// clamped at 0.
					if(PauseX > 0)
					{
						PauseX -= 486*Time.deltaTime;
					}
					else
					{
						PauseX = 0;
					}
				}

				if(!showPauseMenu)
				{
					UserInterface();
				}

				if(Tap2Connect.currChallenge != null)
				{
					GUI.skin.label.fontSize = (int)(20*aspectRatio.x);
					// Shown whenever a challenge is set, including while paused.
					GUI.Label(new Rect(10*aspectRatio.x, 750*aspectRatio.y, 1280*aspectRatio.x, 50*aspectRatio.y), "Your Challenge is to beat " + Tap2Connect.currChallenge.challenger + "'s score of " + Tap2Connect.currChallenge.score);
				}
			}
		}

		/// <summary>
		/// Text and texture share a rectangle centered on (1100, 400) that grows with tapScale. The
		/// tint moves away from light grey as the scale rises: at 150 of 350 it is about (146, 209,
		/// 238).
		/// </summary>
		void GadgetTapUI()
		{
			if (tapScale == 100)
			{
				GUI.color = Color.white;
			}
			else
			{
				GUI.color = new Color32((byte)(230-(197*(tapScale/tapScaletoGet))),(byte)(230-(50*(tapScale/tapScaletoGet))),(byte)(230+(19*(tapScale/tapScaletoGet))),255);
			}
			GUI.DrawTexture(new Rect((1100 - tapScale/2)*aspectRatio.x, (400 - tapScale/2)*aspectRatio.y, tapScale*aspectRatio.x, tapScale*aspectRatio.y), TapTexture);
			GUI.skin.label.font = menuFonts[1];
			GUI.skin.label.fontSize = Mathf.FloorToInt(60*(tapScale/tapScaletoGet)*aspectRatio.y);
			GUI.color = Color.white;
			GUI.Label(new Rect((1100 - tapScale/2)*aspectRatio.x, (400 - tapScale/2)*aspectRatio.y, tapScale*aspectRatio.x, tapScale*aspectRatio.y), "TAP");
			GUI.skin.label.font = menuFonts[0];

		}

		void GameHints()
		{
			// The buttons are drawn with a clear color, so they act as invisible hit areas over
			// the arrows in the hint texture.
			GUI.color = Color.clear;
			if(GUI.Button(new Rect(210*aspectRatio.x, 70*aspectRatio.y, 100*aspectRatio.x, 100*aspectRatio.y), "<"))
			{
				hintID--;
				// Stepping back from the first hint wraps to the last one.
				if(hintID == -1)
				{
					hintID = inGameHintTextures.Length -1;
				}	
			}
			
			if(GUI.Button(new Rect(980*aspectRatio.x, 70*aspectRatio.y, 100*aspectRatio.x, 100*aspectRatio.y), ">"))
			{
				hintID++;
				// Stepping forward past the last hint ends the hints rather than wrapping.
				if(hintID == inGameHintTextures.Length)
				{
					inGameHints = false;			
				}
			}
			
			GUI.color = Color.white;
		}

		void UserInterface()
		{
			// The custom skin is applied here, and it stays active for the GUI calls that follow
			// in later passes.
			if(GUI.skin != customSkin)
			{
				GUI.skin = customSkin;
			}
			GUI.skin.label.font = menuFonts[0];
			GUI.color = new Color32(253,194,051,255);
			GUI.skin.label.fontSize = (int)(30 * aspectRatio.x);
			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.Label(new Rect(148*aspectRatio.x, 80*aspectRatio.y, 120*aspectRatio.x, 37*aspectRatio.y), "" + collectedCoins);
			GUI.color = new Color32(88,193,241,255);
			GUI.skin.label.fontSize = (int)(40 * aspectRatio.x);
			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.Label(new Rect(115*aspectRatio.x, 15*aspectRatio.y, 226*aspectRatio.x, 54*aspectRatio.y), (int)(distanceRun) + "m");
			
			GUI.skin.label.alignment = TextAnchor.LowerLeft;
			// The top-right button shows only the skin's button graphic. Pausing takes effect on
			// the next OnGUI pass, where showPauseMenu is checked.
			if(GUI.Button(new Rect(1195*aspectRatio.x, 0*aspectRatio.y, 85*aspectRatio.x, 85*aspectRatio.y), ""))
			{
				HUD.enabled = false;
				deltaTime = Time.deltaTime;
				
				showPauseMenu = true;
			}
			GUI.color = Color.white;
		}
		
		void PauseMenu()
		{			
			// All pause buttons are invisible hit areas laid over the pause overlay texture.
			GUI.color = Color.clear;	

			if(GUI.Button(new Rect(10*aspectRatio.x , 683*aspectRatio.y, 106*aspectRatio.x, 106*aspectRatio.y), ""))
			{
				Social.ShowAchievementsUI();
			}
			
			if(GUI.Button(new Rect(134*aspectRatio.x , 683*aspectRatio.y, 106*aspectRatio.x, 106*aspectRatio.y), ""))
			{
				Social.ShowLeaderboardUI();
			}
			
			if(GUI.Button(new Rect(660*aspectRatio.x , 240*aspectRatio.y, 620*aspectRatio.x, 100*aspectRatio.y), ""))
			{
				showPauseMenu = false;
				// Resumes play without reloading the scene.
				Time.timeScale = 1;
			}
			
			if(GUI.Button(new Rect(660*aspectRatio.x , 365*aspectRatio.y, 620*aspectRatio.x, 100*aspectRatio.y), ""))
			{
				// Static fields persist across scene loads, so run statistics and the player's
				// slide and jump flags are cleared by hand before level 0 reloads. With inMenu
				// false, the reloaded scene goes straight into a run.
				mainCharacter.transform.position = startPos;
				Statistics.currentRun.num = 0;
				MainMenu3.inMenu = false;
				SoundManager.updateVolume = true;
				Application.LoadLevel(0);
				PlayerController2.slide = false;
				PlayerController2.jump = false;
			}
			
			if(GUI.Button(new Rect(660*aspectRatio.x , 490*aspectRatio.y, 620*aspectRatio.x, 100*aspectRatio.y), ""))
			{				
				Time.timeScale = 1;
				// Setting inMenu before the reload makes level 0 open on the menu.
				MainMenu3.inMenu = true;
				Application.LoadLevel(0);
				SoundManager.updateVolume = true;
				PlayerController2.slide = false;
				PlayerController2.jump = false;
			}

			GUI.color = Color.white;
		}

		void TouchControls()
		{
			// Drawn only during a live, unpaused run when the player's touchControls flag is off.
			if(!PlayerController2.dead && !MainMenu3.inMenu && !PlayerController2.touchControls && !showPauseMenu)
			{
				GUI.DrawTexture(new Rect(10*aspectRatio.x, 690*aspectRatio.y, 100*aspectRatio.x, 100*aspectRatio.y), touchButtons[0]);
				GUI.DrawTexture(new Rect(1170*aspectRatio.x, 690*aspectRatio.y, 100*aspectRatio.x, 100*aspectRatio.y), touchButtons[1]);

				GUI.color = Color.clear;
				// A slide press also completes any of the three tutorials that a slide clears.
				if(GUI.Button(new Rect(10*aspectRatio.x, 690*aspectRatio.y, 100*aspectRatio.x, 100*aspectRatio.y), "Slide"))
				{
					PlayerController2.slide = true;
					if(TutorialSystem.currentTutorial == "LaserSlide" || TutorialSystem.currentTutorial == "LaserActiveMove" || TutorialSystem.currentTutorial == "CameraDodge")
					{
						TutorialSystem.CompleteTutorial(TutorialSystem.currentTutorial);
					}
				}
				// GUI.Button is evaluated first, so the button is always registered; the jump
				// applies only if no jump is in progress, jumping is allowed and boots are
				// inactive.
				if(GUI.Button(new Rect(1170*aspectRatio.x, 690*aspectRatio.y, 100*aspectRatio.x, 100*aspectRatio.y), "Jump") && !PlayerController2.jump && PlayerController2.ableToJump && !PlayerController2.bootsActive)
				{
					if(TutorialSystem.currentTutorial == "LaserJump" || TutorialSystem.currentTutorial == "LaserActiveMove")
					{
						TutorialSystem.CompleteTutorial(TutorialSystem.currentTutorial);
					}
					Statistics.jumps.num++;
					mainCharacter.GetComponent<PlayerController2>().sounds[0].audio.Play();
					// Before jumping, the rigidbody's mass is set to 1, the jump timer reset and
					// the capsule collider given a fixed center, radius and height.
					mainCharacter.rigidbody.mass = 1;
					PlayerController2.jump = true;
					PlayerController2.jumpTimer = 0;
					mainCharacter.GetComponent<CapsuleCollider>().center = new Vector3(0, 1f, 0);
					mainCharacter.GetComponent<CapsuleCollider>().radius = 0.4296565f;
					mainCharacter.GetComponent<CapsuleCollider>().height = 1.157904f;
				}

				GUI.color = Color.white;
			}
		}

		void TutorialUI()
		{
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			if(TutorialSystem.tutorialsActive && TutorialSystem.inTutorial)
			{
				// The first tutorial texture covers the whole screen, and time is held at 0 while
				// a tutorial is shown.
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), tutorialTextures[0]);
				time = 0;
				if(TutorialSystem.currentTutorial == "LaserJump")
				{
					GUI.Label(new Rect(700*aspectRatio.x, 500*aspectRatio.y, 200*aspectRatio.x, 100*aspectRatio.y), "SWIPE UP TO JUMP THE LASER");
					// Up pointers sit near the bottom and rise as uiY grows; down pointers start
					// at 400 and descend with uiY. Height is scaled by aspectRatio.x like the
					// width, so the pointer keeps its shape.
					GUI.DrawTexture(new Rect(1000*aspectRatio.x, Screen.height - (200+TutorialSystem.uiY)*aspectRatio.y,101*aspectRatio.x,148.5f*aspectRatio.x), tutorialTextures[1]);
				}

				if(TutorialSystem.currentTutorial == "LaserSlide")
				{
					GUI.Label(new Rect(700*aspectRatio.x, 500*aspectRatio.y, 200*aspectRatio.x, 100*aspectRatio.y), "SWIPE DOWN TO SLIDE UNDER THE LASER");
					GUI.DrawTexture(new Rect(1000*aspectRatio.x, (400+TutorialSystem.uiY)*aspectRatio.y,101*aspectRatio.x,148.5f*aspectRatio.x), tutorialTextures[1]);
				}

				if(TutorialSystem.currentTutorial == "LaserPistol")
				{
					GUI.Label(new Rect(540*aspectRatio.x, 300*aspectRatio.y, 200*aspectRatio.x, 200*aspectRatio.y), "TAP THE POWER BOX TO TURN THE LASER OFF");
					// This pointer stays in place and grows and shrinks with TutorialSystem.scale.
					GUI.DrawTexture(new Rect(1050*aspectRatio.x, 200*aspectRatio.y,101*TutorialSystem.scale*aspectRatio.x,148.5f*TutorialSystem.scale*aspectRatio.x), tutorialTextures[1]);
				}

				if(TutorialSystem.currentTutorial == "CameraDodge")
				{
					GUI.Label(new Rect(540*aspectRatio.x, 275*aspectRatio.y, 200*aspectRatio.x, 250*aspectRatio.y), "SWIPE DOWN TO SLIDE UNDER THE CAMERA. IT CAN ACTIVATE OTHER TRAPS IF YOU ARE SEEN");
					GUI.DrawTexture(new Rect(1000*aspectRatio.x, (400+TutorialSystem.uiY)*aspectRatio.y,101*aspectRatio.x,148.5f*aspectRatio.x), tutorialTextures[1]);
				}

				if(TutorialSystem.currentTutorial == "LaserActiveMove")
				{
					GUI.Label(new Rect(540*aspectRatio.x, 300*aspectRatio.y, 200*aspectRatio.x, 200*aspectRatio.y), "SWIPE UP TO JUMP OR DOWN TO SLIDE TO DODGE THE MOVING LASER");
					GUI.DrawTexture(new Rect(1000*aspectRatio.x, Screen.height - (200+TutorialSystem.uiY)*aspectRatio.y,101*aspectRatio.x,148.5f*aspectRatio.x), tutorialTextures[1]);
				}

				if(TutorialSystem.activeGuard != null)
				{
					if(TutorialSystem.currentTutorial == "GuardBaton")
					{
						// The swipe direction is the name of the guard's current baton-kill entry,
						// shown upper-cased in the label and compared case-sensitively below to
						// place the pointer.
						GUI.Label(new Rect(540*aspectRatio.x, 300*aspectRatio.y, 200*aspectRatio.x, 200*aspectRatio.y), "SWIPE " + TutorialSystem.activeGuard.GetComponent<Guard>().batonKill[TutorialSystem.activeGuard.GetComponent<Guard>().batonKillID].ToString().ToUpper() + " TO KILL THE GUARD");
						if(TutorialSystem.activeGuard.GetComponent<Guard>().batonKill[TutorialSystem.activeGuard.GetComponent<Guard>().batonKillID].ToString() == "Up")
						{
							GUI.DrawTexture(new Rect(1000*aspectRatio.x, Screen.height - (200+TutorialSystem.uiY)*aspectRatio.y,101*aspectRatio.x,148.5f*aspectRatio.x), tutorialTextures[1]);
						}
						if(TutorialSystem.activeGuard.GetComponent<Guard>().batonKill[TutorialSystem.activeGuard.GetComponent<Guard>().batonKillID].ToString() == "Down")
						{
							GUI.DrawTexture(new Rect(1000*aspectRatio.x, (400+TutorialSystem.uiY)*aspectRatio.y,101*aspectRatio.x,148.5f*aspectRatio.x), tutorialTextures[1]);
						}
						if(TutorialSystem.activeGuard.GetComponent<Guard>().batonKill[TutorialSystem.activeGuard.GetComponent<Guard>().batonKillID].ToString() == "Right")
						{
							// Left and right pointers move horizontally with uiX in opposite
							// directions, from 800 and 1000 respectively.
							GUI.DrawTexture(new Rect((800 + TutorialSystem.uiX)*aspectRatio.x, 400*aspectRatio.y,101*aspectRatio.x,148.5f*aspectRatio.x), tutorialTextures[1]);
						}
						if(TutorialSystem.activeGuard.GetComponent<Guard>().batonKill[TutorialSystem.activeGuard.GetComponent<Guard>().batonKillID].ToString() == "Left")
						{
							 GUI.DrawTexture(new Rect((1000 - TutorialSystem.uiX)*aspectRatio.x, 400*aspectRatio.y,101*aspectRatio.x,148.5f*aspectRatio.x), tutorialTextures[1]);
						}
					}
				}


				if(TutorialSystem.activeGuard != null)
				{
					if(TutorialSystem.currentTutorial == "GuardPistol")
					{
						GUI.Label(new Rect(540*aspectRatio.x, 300*aspectRatio.y, 200*aspectRatio.x, 200*aspectRatio.y), "TAP THE GUARD TO TAKE HIM OUT WITH THE PISTOL");
						// Places the pointer at the guard's horizontal screen position, which is
						// already in screen pixels; only the 20 offset is scaled.
						GUI.DrawTexture(new Rect(Camera.main.WorldToScreenPoint(TutorialSystem.activeGuard.transform.position).x-20*aspectRatio.x, 525*aspectRatio.y, 101*TutorialSystem.scale*aspectRatio.x,148.5f*TutorialSystem.scale*aspectRatio.x), tutorialTextures[1]);
					}
				}

				if(TutorialSystem.activeGuard != null)
				{
					if(TutorialSystem.currentTutorial == "GuardTaser")
					{
						GUI.Label(new Rect(540*aspectRatio.x, 300*aspectRatio.y, 200*aspectRatio.x, 200*aspectRatio.y), "TAP THE GUARD TO SHOCK HIM WITH THE TASER");
						// Same pointer placement as the pistol tutorial, following the guard on
						// screen horizontally.
						GUI.DrawTexture(new Rect(Camera.main.WorldToScreenPoint(TutorialSystem.activeGuard.transform.position).x -20*aspectRatio.x, 525*aspectRatio.y, 101*TutorialSystem.scale*aspectRatio.x,148.5f*TutorialSystem.scale*aspectRatio.x), tutorialTextures[1]);
					}
				}
			}
		}
}
