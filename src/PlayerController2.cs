/*
 * Drives the runner character. Update turns mouse or touch drags into jump and slide states, sets
 * gravity, resizes the capsule collider and sets animator flags. TouchController moves the runner
 * along its local forward axis at a speed that ramps up with UI.distanceRun. FixedUpdate applies
 * the jump lift and descent and pins z to one lane. Many fields are static so other scripts can
 * read or set jump, slide, dead, respawn, immunity and boots state. Die and the dead branch of
 * Update form the death and respawn cycle, which hides the model until respawn completes.
 */
using UnityEngine;

public class PlayerController2 : MonoBehaviour {
	
	public GameObject[] bodyParts;
	
	public GameObject attackObject;
	
	public GameObject batonHitParticle;
	
	public GameObject bulletObj;
	
	public GameObject taserBulletObj;
	
	public static Vector2 curTouchPoint;

    public GameObject[] GadgetObjs;

    /// <summary>
    /// Actual speed, eased toward curRunSpeed each frame.
    /// </summary>
    public float runSpeed = 1;

    /// <summary>
    /// Target speed, raised by TouchController in distance bands.
    /// </summary>
    public float curRunSpeed;
	
	
	/// <summary>
	/// Touching a Floor-tagged collider ends a jump, stops the jump sound and collapses the drag so
	/// the same swipe cannot fire again.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Floor"){
			jump = false;
			sounds[0].audio.Stop();
			touchPoint = curTouchPoint;
		}
	}
	
	
	public static bool activeCameo = false;
	
	/// <summary>
	/// Screen point where the current drag began. curTouchPoint holds the drag's latest position,
	/// and the difference between the two decides swipes.
	/// </summary>
	public static Vector2 touchPoint;
	
	private float activeCameoTimer;
	
	private float currentSpeed;
	[HideInInspector]
	public static bool jump;
	
	public static float jumpTimer = 0f;
	
	public static bool slide = false;
	
	private float slideTimer;
	
	private float startSlide;
	private float _startSlide;
	
	private float endSlide;

    private float slideStat;
	
	private float slideLength;
	
	public static float slideDistance;

    public static bool bootsActive;

    public static int roofDist;
    /// <summary>
    /// Together these give the roof-running statistic: roofDist plus the distance run since
    /// startRoof.
    /// </summary>
    public static int startRoof;

	
	public static bool stopMoving;

    public static bool stealthSuit;

    public static bool dead;

    public static Object deathParticle;
    public static bool respawn;
    bool spawnParticle;
    public GameObject respawnParticle;
    float respawnTimer;

    public static bool immune;
    public static float immuneTime;
    public static float immuneTimer;
	
	public GameObject newFemale;
	
	public GameObject[] sounds;
	
	public static bool ableToJump;
	
	RaycastHit hit;
	
	public static bool touchControls;

    bool setMaterial;

    public Material[] materials;
	
	// Use this for initialization
	void Start () {

        menuRotation = 196.262f;

        playerTrans = transform;
        femaleAniObj = newFemale.GetComponent<Animator>();
		
		//Activates Touch controls if they are used instead of mouse
		if(PlayerPrefs.GetInt("Controls") == 0){
			touchControls = false;
		}
		else{
			touchControls = true;
		}

        if(Application.loadedLevelName == "1. Mates Test Scene"){
            femaleAniObj.SetBool("Running", true);
        }

        Hacking.isHacking = false;
		
		//Object to used when death occurs, plays death animation
		deathParticle = Resources.Load("Prefabs/Particles/Death Particle");
		
		//Sets the physics engines gravity to normal
		Physics.gravity = new Vector3(0,-9.81f,0);
		
		//Sets dead to false, used when restarting the game
		if(GameOver.restart){
			dead = false;
		}
	}
	
	
	void TouchController(){
        // The running sound plays only when not dead, jumping or sliding, with UI.time above 0 and
        // no takedown animation active.
        if(!dead && !jump && !slide && UI.time > 0 && !femaleAniObj.GetBool("takedown1") && !femaleAniObj.GetBool("takedown2") && !femaleAniObj.GetBool("takedown3")){
            if(!sounds[1].audio.isPlaying){
                sounds[1].audio.Play();
            }

        }
        else{
            if(sounds[1].audio.isPlaying){
                sounds[1].audio.Stop();
            }
        }

        // Between runs of 200 and 400, the target speed climbs by 1 per second up to 10. Up to
        // 1000 it climbs by 0.1 per second up to 14, and beyond 1000 up to 18. Runs exactly at 400
        // or 1000 add nothing.
        if(UI.distanceRun > 200 && UI.distanceRun < 400 && curRunSpeed < 10){
            curRunSpeed += 1 * Time.deltaTime;
        }

        if(UI.distanceRun > 400 && UI.distanceRun < 1000 && curRunSpeed < 14){
            curRunSpeed += .1f * Time.deltaTime;
        }

        if(UI.distanceRun > 1000 && curRunSpeed < 18){
            curRunSpeed += .1f * Time.deltaTime;
        }

        // Easing at rate deltaTime: with runSpeed 8, a target of 10 and deltaTime 0.02, runSpeed
        // becomes 8.04.
        runSpeed = Mathf.Lerp(runSpeed, curRunSpeed, 1 * Time.deltaTime);

        if(bootsActive){
            Statistics.roofDistance.num = Mathf.RoundToInt(roofDist + (UI.distanceRun - startRoof));

            // Boots turn the runner upside down by easing the z angle toward 180, which matches
            // the reversed gravity that Update sets.
            if(playerTrans.rotation.eulerAngles != new Vector3(0,90,180)){
                playerTrans.rotation = Quaternion.Euler(new Vector3(0,90,Mathf.Lerp(playerTrans.rotation.eulerAngles.z, 180, 3 * Time.deltaTime)));
            }
        }
        else{
            if(playerTrans.rotation.eulerAngles != new Vector3(0,90,0)){
                playerTrans.rotation = Quaternion.Euler(new Vector3(0,90,Mathf.Lerp(playerTrans.rotation.eulerAngles.z, 0, 3 * Time.deltaTime)));
            }
        }

        if(GadgetHandler.currentGadget.name == "Pistol" || GadgetHandler.currentGadget.name == "Taser"){
            femaleAniObj.SetBool("usingGun", true);
        }
        else{
            femaleAniObj.SetBool("usingGun", false);
        }
		
        if(!femaleAniObj.GetBool("takedown1") && !femaleAniObj.GetBool("takedown2") && !femaleAniObj.GetBool("takedown3")){
            // With the y rotation at 90, local z points along world +x, so this moves the runner
            // forward. Takedown animations halt this movement.
            playerTrans.Translate(new Vector3(0,0,1) * runSpeed * Time.deltaTime);
        }
	}
	
	public static void Die(){
		// Because this method is static, it finds the player by the name "Player". The floored
		// distance of this run is added to the stored lifetime total before dead is set.
		Instantiate(deathParticle, GameObject.Find("Player").transform.position + new Vector3(0,2,0), Quaternion.identity);
		PlayerPrefs.SetInt("TotalDistance", PlayerPrefs.GetInt("TotalDistance") + Mathf.FloorToInt(UI.distanceRun));
		GameOver.totalDistance = PlayerPrefs.GetInt("TotalDistance");
        PlayerController2.dead = true;
	}
	
	void FixedUpdate () {
		newFemale.transform.localPosition = new Vector3(0,0,0);
		
		if(jump){
			// For the first 0.1 s of a jump, an upward force of 100 is added each physics step.
			// After 0.7 s the standing collider returns, and the runner is pushed down at 6 units
			// per second until something clears jump.
			jumpTimer += 1 * Time.deltaTime;
			if(jumpTimer < 0.1f){
				rigidbody.mass = 1;
				rigidbody.AddForce(Vector3.up * 100, ForceMode.Force);
			}
			
			if(jumpTimer > 0.7){
					GetComponent<CapsuleCollider>().center = new Vector3(0,1f,0);
					GetComponent<CapsuleCollider>().radius = 0.4296565f;
					GetComponent<CapsuleCollider>().height = 2.1f;
				rigidbody.mass = 1;
				playerTrans.Translate(Vector3.down * 6 * Time.deltaTime);
			}
		}
		// Resetting z every physics step keeps the runner on one lane plane.
		playerTrans.position = new Vector3(playerTrans.position.x, playerTrans.position.y, 43.51751f);
	}
	
	
	public static float menuRotation;

    Transform playerTrans;
	
	Animator femaleAniObj;
    void Update () {
        if(!MainMenu3.inMenu && !dead){
            // A respawn leaves the runner immune for immuneTime seconds.
            immune = immuneTimer < immuneTime;
            // The timer advances after the check, so immune reflects the time up to the previous
            // frame. With immuneTime at 0, the runner is not immune.
            immuneTimer += Time.deltaTime;
            TouchController();
				
            // The model and body parts are hidden while dead, so the first live frame reactivates
            // them and reapplies the outfit, the gadgets and the running flag.
            if(!newFemale.gameObject.activeInHierarchy){
                newFemale.gameObject.SetActive(true);

                foreach(GameObject _body in bodyParts){
                    _body.SetActive(true);
                }
                GameObject.Find("Main Menu").GetComponent<MainMenu3>().UpdateOutfit();

                GadgetHandler.UpdateGadgets();

                femaleAniObj.SetBool("Running", true);
            }


            // A second finger or the right mouse button collapses the drag to the current point,
            // which cancels any swipe. This happens only when not sliding, jumping or stopped.
            if(Input.touchCount == 2 || Input.GetMouseButton(1)){
                if(!slide && !jump && !stopMoving){
                    curTouchPoint = Input.mousePosition;
                    touchPoint = Input.mousePosition;
                }
            }

            if(!UI.showPauseMenu && !stopMoving){
                // A second landing check once the jump has run 0.7 s: it looks for a Floor hit
                // straight below whose transform lies within 3 units.
                if(jump && jumpTimer > 0.7f && Physics.Raycast(playerTrans.position, -Vector3.up, out hit) && hit.collider.tag == "Floor" && Vector3.Distance(playerTrans.position, hit.transform.position) < 3){
                    jump = false;
                }

                if(Input.GetMouseButtonDown(0)){
                    if(CameraController.guardTakedown){
                        // Presses during a guard takedown still record a drag start but cannot
                        // jump.
                        ableToJump = false;
                    }
                    else{
                        ableToJump = true;
                    }
                    touchPoint = Input.mousePosition;
                }

                if(Input.GetMouseButton(0)){
                    curTouchPoint = Input.mousePosition;
                }
                else{
                    // With the button up, both points match, so no swipe is pending.
                    touchPoint = Input.mousePosition;
                    curTouchPoint = Input.mousePosition;
                }

                if(bootsActive){
                    // Boots reverse gravity, and jumps and slides use normal gravity. Otherwise
                    // gravity of -50 holds the runner firmly to the floor.
                    Physics.gravity = new Vector3(0,9.81f,0);
                }
                else if(jump || slide){
                    Physics.gravity = new Vector3(0,-9.81f,0);
                }
                else{
                    Physics.gravity = new Vector3(0,-50,0);
                }

                if(TutorialSystem.inTutorial && slide){
                    if(TutorialSystem.currentTutorial == "LaserSlide" || TutorialSystem.currentTutorial == "LaserActiveMove" || TutorialSystem.currentTutorial == "CameraDodge"){
                        TutorialSystem.CompleteTutorial(TutorialSystem.currentTutorial);
                    }
                }
                if(TutorialSystem.inTutorial && jump){
                    if(TutorialSystem.currentTutorial == "LaserJump" || TutorialSystem.currentTutorial == "LaserActiveMove"){
                        TutorialSystem.CompleteTutorial(TutorialSystem.currentTutorial);
                    }
                }

                if(touchControls && !bootsActive){
                    if(UI.time == 1 || TutorialSystem.inTutorial){
                        // Dragging down (screen y falling) by more than 50 scaled pixels starts a
                        // slide. A drag from y 300 to y 240 at aspect 1 gives 60, which qualifies.
                        if(!slide && !CameraController.guardTakedown && !stopMoving && touchPoint.y - curTouchPoint.y > 50 * UI.aspectRatio.y && !slide){
                            slide = true;
                            startSlide = transform.position.x;
                            _startSlide = UI.distanceRun;
                            if(TutorialSystem.currentTutorial == "LaserSlide" || TutorialSystem.currentTutorial == "LaserActiveMove"){
                                TutorialSystem.CompleteTutorial(TutorialSystem.currentTutorial);
                            }
                        }
                    }
                }

                if(touchControls){
                    if(UI.time == 1 || TutorialSystem.inTutorial){
                        // A jump needs an upward drag of more than 50 scaled pixels with less than
                        // 150 scaled pixels of rightward drift. Leftward drift is not limited.
                        if(!stopMoving && curTouchPoint.x - touchPoint.x < 150 * UI.aspectRatio.x && touchPoint.y - curTouchPoint.y < -50 * UI.aspectRatio.y && !jump && ableToJump && !bootsActive){
                            if(TutorialSystem.currentTutorial == "LaserJump" || TutorialSystem.currentTutorial == "LaserActiveMove"){
                                TutorialSystem.CompleteTutorial(TutorialSystem.currentTutorial);
                            }
                            Statistics.jumps.num++;
                            sounds[0].audio.Play();
                            rigidbody.mass = 1;
                            jump = true;
                            jumpTimer = 0;
                            // A jump shrinks the capsule to a height of 1.157904. FixedUpdate
                            // restores the height of 2.1 after 0.7 s.
                            GetComponent<CapsuleCollider>().center = new Vector3(0,1f,0);
                            GetComponent<CapsuleCollider>().radius = 0.4296565f;
                            GetComponent<CapsuleCollider>().height = 1.157904f;
                        }
                    }
                }

                if(runSpeed < curRunSpeed + 4){
                    femaleAniObj.SetBool("runSpeed", false);
                }

                if(slide){
                    if(!sounds[2].audio.isPlaying){
                        sounds[2].audio.Play();
                    }
                    // On a slide's first frame, the start x and the current distanceSlid stat are
                    // captured, so the stat grows by half the x travelled.
                    if(slideTimer == 0){
                        startSlide = transform.position.x;
                        slideStat = Statistics.distanceSlid.num;
                    }

                    GetComponent<CapsuleCollider>().center = new Vector3(0,0.3f,0);
                    GetComponent<CapsuleCollider>().radius = 0.4f;
                    GetComponent<CapsuleCollider>().height = 0.4f;
			
                    femaleAniObj.SetBool("Sliding", true);
			
                    slideTimer += 1 * Time.deltaTime;
                    Statistics.distanceSlid.num = Mathf.RoundToInt(slideStat + (transform.position.x - startSlide) / 2);
                    slideLength = Mathf.RoundToInt(UI.distanceRun - _startSlide);

                    // A slide lasts just over 0.9 s. It then adds its rounded run distance to
                    // slideDistance and resyncs the drag.
                    if(slideTimer > 0.9f){
                        femaleAniObj.SetBool("Sliding", false);
                        touchPoint = curTouchPoint;
                        slide = false;
                        slideTimer = 0;

                        slideDistance += slideLength;
                    }
                }
                else{
                    sounds[2].audio.Stop();
                }

                if(!slide && !jump){

                    if(bootsActive){
                            GetComponent<CapsuleCollider>().center = new Vector3(0,0.5f,0);
                            GetComponent<CapsuleCollider>().radius = 0.4296565f;
                            GetComponent<CapsuleCollider>().height = 1.4f;
                    }
                            // With neither jump nor slide active, the capsule ends at the standing
                            // height of 2.1.
                            GetComponent<CapsuleCollider>().center = new Vector3(0,1f,0);
                            GetComponent<CapsuleCollider>().radius = 0.4296565f;
                            GetComponent<CapsuleCollider>().height = 2.1f;
                }

                if(jump){
                    femaleAniObj.SetBool("Sliding", false);
                    femaleAniObj.SetBool("Jump", true);
                }
                else{
                    femaleAniObj.SetBool("Jump", false);
                }
            }
        }
        else if(dead){
            if(respawn){
                if(!spawnParticle){
                    if(!Hacking.isHacking){
                        // Runs once per respawn. The runner moves 2 units forward, or 8 during
                        // hacking, and the particle appears that far again ahead.
                        playerTrans.position = new Vector3(playerTrans.position.x + 2, playerTrans.position.y, playerTrans.position.z);
                        Instantiate(respawnParticle, playerTrans.position + new Vector3(2,0,0), Quaternion.Euler(new Vector3(90,0,0)));
                    }
                    else{
                        playerTrans.position = new Vector3(playerTrans.position.x + 8, playerTrans.position.y, playerTrans.position.z);
                        Instantiate(respawnParticle, playerTrans.position + new Vector3(8,0,0), Quaternion.Euler(new Vector3(90,0,0)));

                    }
                    spawnParticle = true;
                }

                respawnTimer += 1 * Time.deltaTime;

                // After 2 s the runner revives with 3 s of immunity, and all respawn flags reset.
                if(respawnTimer > 2){
                    Hacking.isHacking = false;
                    immuneTime = 3;
                    immuneTimer = 0;
                    setMaterial = true;
                    dead = false;
                    respawn = false;
                    spawnParticle = false;
                    respawnTimer = 0;
                }
            }

            // The model stays hidden on every dead frame, including while waiting for respawn.
            newFemale.gameObject.SetActive(false);

            foreach(GameObject _body in bodyParts){
                _body.SetActive(false);
            }

        }
		else{
			// Outside a run, the runner only faces the fixed menuRotation.
			playerTrans.eulerAngles = new Vector3(0,menuRotation,0);
		}
    }
}
