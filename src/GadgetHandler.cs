/*
 * Drives the player's gadgets and abilities from mouse input each frame. A press casts a ray from
 * the cursor through Raycasts, which fires the pistol or arms the taser when the hit object has
 * one of the current gadget's interact tags and is in range, and marks the press as used. A
 * release that used no gadget triggers the selected ability once abilityAvailable is true. The
 * taser then plays out over later Update calls through useTaser, taserCounter and taserObj. Static
 * fields such as instance, currentGadget and firstGadget let other scripts read this state;
 * UpdateGadgets needs Start to have set instance first.
 */
using UnityEngine;
using GooglePlayGames;

public class GadgetHandler : MonoBehaviour
{

    /// <summary>
    /// Start sets this true. Once it is false, Update sets it back only when the first gadget is
    /// the Baton and its cooldown timer has reached cooldownTime; it also switches the baton's
    /// trail on or off.
    /// </summary>
    public static bool BatonAvailable;
    /// <summary>
    /// Set to the GadgetHandler that most recently ran Start; the static UpdateGadgets reaches
    /// allGadgets through it.
    /// </summary>
    public static GadgetHandler instance;

    /// <summary>
    /// Used by position: element 0 carries the baton's TrailRenderer, element 1 the taser's
    /// LineRenderer, and element 2 is aimed by Grapple. UpdateGadgets matches entries to
    /// currentGadget by name.
    /// </summary>
    public GameObject[] allGadgets;
    public GameObject bulletObj, taserBulletObj, clonePrefab, gun;
    /// <summary>
    /// Update spawns the companion bot while this is null and the menu's first gadget is the Bot,
    /// and destroys it outside play when another first gadget is chosen.
    /// </summary>
    private GameObject bot;

    /// <summary>
    /// Pistol, taser and bot fire only when currentGadget is the same object as firstGadget, whose
    /// cooldown is read from UI.coolDownTimerOne.
    /// </summary>
    public static Gadget currentGadget, firstGadget;
    public static bool gravityBootsActive;
    /// <summary>
    /// True when the last press's ray hit an object with one of the current gadget's interact tags;
    /// cleared on each qualifying release.
    /// </summary>
    public static bool hitObj;
    private bool useGrapple;
    private bool useTaser;
    private float grappleScale;
    private GameObject grapplePoint;

    /// <summary>
    /// Cursor position at the press, compared on release so that a near-still tap can trigger the
    /// bot.
    /// </summary>
    private Vector2 startPos;

    private GameObject comBot;

    /// <summary>
    /// Seconds since the taser fired. The beam reaches the target at about 0.167 s, and the zap
    /// ends after 0.3 s.
    /// </summary>
    private float taserCounter;
    private Vector3 taserPos;

    private GameObject taserObj;
    public Material elec;
    public GameObject[] gadgetSounds;

    private GameObject player;
    /// <summary>
    /// True when the current press hit a pistol or taser target, so the release does not also fire
    /// an ability.
    /// </summary>
    private bool usedGadget;

    /// <summary>
    /// Every ability use clears this, and in this class only Start sets it true.
    /// </summary>
    public static bool abilityAvailable;
    public static int abilityCooldown;

    void Start()
    {
        abilityAvailable = true;


        player = this.gameObject;

        // Loaded once so that Update can instantiate it later. If the load fails or has the wrong
        // type, the as-cast leaves comBot null.
        comBot = Resources.Load("Prefabs/Gadgets/CompanionBot") as GameObject;
        BatonAvailable = true;
        instance = this;
    }

    void Update()
    {
        // While a zap is running, the player is held in place and the beam grows from the taser
        // toward a point 1.5 units above the target.
        if (useTaser)
        {
            if (SoundManager.effectsVolume > 0)
            {
                if (!gadgetSounds[1].audio.isPlaying)
                {
                    gadgetSounds[1].audio.Play();
                }
            }
            
            PlayerController2.stopMoving = true;
            taserCounter += Time.deltaTime;

            // Lerp clamps its third argument to 0..1. Because of the factor of 6, the tip is 60%
            // of the way at 0.1 s and at the target from about 0.167 s on.
            taserPos = Vector3.Lerp(allGadgets[1].transform.position, taserObj.transform.position + new Vector3(0, 1.5f, 0),taserCounter * 6);
            allGadgets[1].GetComponent<LineRenderer>().SetPosition(0, allGadgets[1].transform.position);
            allGadgets[1].GetComponent<LineRenderer>().SetPosition(1, taserPos);

            // Once the beam has arrived, the target's animator plays its zapped state and the beam
            // switches to the electric material. The offset scrolls 3 units per second, and the
            // tiling is twice the horizontal gap, so longer beams repeat the texture more.
            if (taserCounter * 6 > 1)
            {
                taserObj.GetComponentInChildren<Animator>().SetBool("zapped",true);
                taserObj.GetComponentInChildren<Animator>().speed = 1.5f;

                elec.mainTextureOffset = new Vector2(taserCounter * 3, 0);
                elec.mainTextureScale = new Vector2(Mathf.Abs(allGadgets[1].transform.position.x - taserObj.transform.position.x) * 2, 1);
                allGadgets[1].GetComponent<LineRenderer>().material = elec;
                allGadgets[1].GetComponent<LineRenderer>().SetWidth(1,1);
            }

            // After 0.3 s the zap ends: the sound stops, the beam hides and the target guard goes
            // to Death. The counter is reset so the next shot starts from zero.
            if (taserCounter > .3f)
            {
				((PlayGamesPlatform)Social.Active).IncrementAchievement ("YOUR_ACHIEVEMENT_ID", 1, (bool success) => {
				});
                gadgetSounds[1].audio.Stop();
                allGadgets[1].GetComponent<LineRenderer>().enabled = false;
                taserObj.GetComponent<Guard>().state = GuardState.Death;
                taserCounter = 0;
                useTaser = false;
            }
        }
        else
        {
            // Outside a zap, the movement lock is released every frame.
            PlayerController2.stopMoving = false;
        }

        // The null check on bot limits the companion to one instance, spawned at a fixed scene
        // position.
        if (bot == null && MainMenu3.firstGadget != null)
        {
            if (MainMenu3.firstGadget.name == "Bot")
            {
                bot = Instantiate(comBot, new Vector3(-430.5001f, 1.981168f, 44.5043f), Quaternion.identity) as GameObject;
            }
        }

        // Input is handled only outside the menu while the player is alive; the else branch
        // removes the bot when a different first gadget is chosen.
        if ( MainMenu3.inMenu == false && PlayerController2.dead == false )
        {

            if (Input.GetMouseButtonDown(0))
            {
                // Each press starts clear; Raycasts marks a pistol or taser shot.
                usedGadget = false;
                Raycasts();
                startPos = Input.mousePosition;
            }

            if (UI.showPauseMenu == false && Input.GetMouseButtonUp(0) && abilityAvailable == true)
            {
                // Only releases left of 1200 reference pixels, scaled by the UI aspect ratio, are
                // handled here.
                if (Input.mousePosition.x < 1200 * UI.aspectRatio.x)
                {
                    // An ability fires only if the press used no gadget and the player is not
                    // jumping, sliding or in a guard takedown. Otherwise usedGadget is reset for
                    // the next press.
                    if (usedGadget == false && PlayerController2.jump == false && PlayerController2.slide == false && CameraController.guardTakedown == false)
                    {


                        // Abilities are chosen by name, and each clears abilityAvailable. Dash
                        // sets the run speed to the current run speed plus 5 and switches the
                        // animator's runSpeed flag.
                        if (MainMenu3.ability.name == "Dash")
                        {
                            player.GetComponent<PlayerController2>().runSpeed = player.GetComponent<PlayerController2>().curRunSpeed + 5;
                            player.GetComponent<PlayerController2>().newFemale.GetComponent<Animator>().SetBool("runSpeed", true);
                            abilityAvailable = false;
                        }
                        if (MainMenu3.ability.name == "Clone")
                        {
                            CloneHandler();
                            abilityAvailable = false;


                        }
                        // The stealth suit swaps every body part's shader to an additive particle
                        // shader and restarts UI.stealthTimer from 0.
                        if (MainMenu3.ability.name == "Stealth Suit")
                        {
                            for (int i = 0; i < player.GetComponent<PlayerController2>().bodyParts.Length; i++)
                            {
                                player.GetComponent<PlayerController2>().bodyParts[i].renderer.material.shader = Shader.Find("Mobile/Particles/Additive");
                            }
                            PlayerController2.activeCameo = true;
                            UI.stealthTimer = 0;
                            abilityAvailable = false;
                        }
                        if (MainMenu3.ability.name == "Grav Boots")
                        {
                            PlayerController2.bootsActive = !PlayerController2.bootsActive;
                            abilityAvailable = false;

                        }
                    }
                    else
                    {
                        usedGadget = false;
                    }
                    hitObj = false;
                    // A release less than UI.aspectRatio.y * 10 pixels from the press point counts
                    // as a tap. This sits inside the abilityAvailable check, so the bot tap works
                    // only while an ability is still available.
                    if (Vector2.Distance(Input.mousePosition, startPos) < UI.aspectRatio.y * 10)
                    {
                        if (currentGadget.name == "Bot")
                        {
                            ComBot();
                        }
                    }

                }
            }

            if (BatonAvailable == true)
            {
                allGadgets[0].GetComponent<TrailRenderer>().enabled = true;
            }
            else
            {
                // The baton recharges when it is the first gadget and the shared cooldown timer
                // has reached its cooldownTime.
                if ( firstGadget != null && firstGadget.name == "Baton" && UI.coolDownTimerOne >= firstGadget.cooldownTime )
                {
                    BatonAvailable = true;
                }
                allGadgets[0].GetComponent<TrailRenderer>().enabled = false;
            }
        }
        else
        {
            if (MainMenu3.firstGadget != null && MainMenu3.firstGadget.name != "Bot")
            {
                Destroy(bot);
                bot = null;
            }
        }
    }
    /// <summary>
    /// Casts a ray from the cursor through the main camera. The hit object must carry one of the
    /// current gadget's interact tags and be nearer than currentGadget.distance to this object.
    /// Only the Pistol and Taser act here. A miss leaves hitObj and usedGadget unchanged.
    /// </summary>
    void Raycasts()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if (currentGadget.interactTags.Contains(hit.collider.gameObject.tag))
            {
                hitObj = true;
                if (Vector3.Distance(transform.position, hit.collider.transform.position) < currentGadget.distance)
                {
                    if (currentGadget.name == "Pistol")
                    {
                        usedGadget = true;
                        Pistol(hit.collider.gameObject);
                    }
                    if (currentGadget.name == "Taser")
                    {
                        usedGadget = true;
                        Taser(hit.collider.gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows only the gadget object whose name matches the current gadget, and hides all of them
    /// once the player is dead.
    /// </summary>
    public static void UpdateGadgets()
    {
        foreach (GameObject gadget in instance.allGadgets)
        {
            if (gadget.name == currentGadget.name && PlayerController2.dead == false )
            {
                gadget.SetActive(true);
            }
            else
            {
                gadget.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Counts the clone and spawns it at the player, turned 90 degrees about y, with a 5 second
    /// lifeTime. It then flags the current gadget as in use.
    /// </summary>
    void CloneHandler()
    {

        Statistics.totalClones.num += 1;
       
        GameObject instance = Instantiate(clonePrefab, transform.position, Quaternion.Euler(new Vector3(0, 90, 0))) as GameObject;
        instance.GetComponent<CloneHandler>().lifeTime = 5;

        currentGadget.inUse = true;
    }

    /// <summary>
    /// Fires only when the current gadget is the first gadget and its cooldown has elapsed. It
    /// completes either pistol tutorial, plays the gun sound if it is idle, and launches a
    /// PlayerBullet aimed at the hit object.
    /// </summary>
    void Pistol(GameObject interactObj)
    {
        if (currentGadget == firstGadget)
        {
            if (UI.coolDownTimerOne >= firstGadget.cooldownTime)
            {

                if ((TutorialSystem.currentTutorial == "GuardPistol" || TutorialSystem.currentTutorial == "LaserPistol"))
                {
                    TutorialSystem.CompleteTutorial(TutorialSystem.currentTutorial);
                }

                if (!gun.audio.isPlaying)
                {
                    gun.audio.Play();
                }

                GameObject instance = Instantiate(bulletObj, gun.transform.position, Quaternion.identity) as GameObject;
                instance.GetComponent<PlayerBullet>().interactiveObject = interactObj;
            }
        }
    }

    /// <summary>
    /// Uses the same gate as Pistol, but instead of a bullet it arms the taser sequence in Update
    /// by storing the target and enabling the beam. Firing again during a zap changes the target
    /// without resetting taserCounter.
    /// </summary>
    void Taser(GameObject interactObj)
    {
        if (currentGadget == firstGadget)
        {
            if (UI.coolDownTimerOne >= firstGadget.cooldownTime)
            {

                if (TutorialSystem.currentTutorial == "GuardTaser")
                {
                    TutorialSystem.CompleteTutorial(TutorialSystem.currentTutorial);
                }

                useTaser = true;
                allGadgets[1].GetComponent<LineRenderer>().enabled = true;
                taserObj = interactObj;
                print("Taser");
            }
        }
    }
    /// <summary>
    /// Suspends gravity and pulls the player, found by name, toward a point 2 units below
    /// grapplePoint, moving x and y by a deltaTime fraction of the gap per call. Within 1 unit on
    /// x, grappleComplete is set instead. grapplePoint must be set before calling.
    /// </summary>
    void Grapple()
    {
        GameObject.Find("Player").GetComponent<Rigidbody>().useGravity = false;
        GameObject.Find("Player").GetComponent<PlayerController2>().newFemale.GetComponent<Animator>().SetBool("grapple", true);
        allGadgets[2].transform.LookAt(grapplePoint.transform.position);
        grappleScale += 600 * Time.deltaTime;

        if (GameObject.Find("Player").transform.position.x < grapplePoint.transform.position.x - 1)
        {
            GameObject.Find("Player").transform.position = new Vector3(Mathf.Lerp(GameObject.Find("Player").transform.position.x, grapplePoint.transform.position.x, 1 * Time.deltaTime), Mathf.Lerp(GameObject.Find("Player").transform.position.y, grapplePoint.transform.position.y - 2, 1 * Time.deltaTime), GameObject.Find("Player").transform.position.z);
        }
        else
        {
            GameObject.Find("Player").GetComponent<PlayerController2>().newFemale.GetComponent<Animator>().SetBool("grappleComplete", true);
        }
    }
    /// <summary>
    /// Kills the guard outright and marks its view destroyed; interactObj must have a Guard with a
    /// guardView.
    /// </summary>
    void Baton(GameObject interactObj)
    {
        interactObj.GetComponent<Guard>().state = GuardState.Death;
        interactObj.GetComponent<Guard>().guardView.GetComponent<GuardView>().destroyed = true;
    }
    /// <summary>
    /// Uses the same cooldown gate as Pistol, plays the drone's animation, records the camera pose
    /// and starts the shake. It then scans every GameObject in the scene. Tagged objects are
    /// handled by name: Power is destroyed, Guard is killed and Security Camera is disabled, each
    /// with a count in Statistics. A name holding several of these words gets each matching
    /// treatment.
    /// </summary>
    void ComBot()
    {
        if (currentGadget == firstGadget)
        {

            if (UI.coolDownTimerOne >= firstGadget.cooldownTime)
            {
                bot.transform.Find("Drone").animation.Play("UseActive");
                CameraController.originPosition = Camera.main.transform.position;
                CameraController.originRotation = Camera.main.transform.rotation;

                CameraController.shake = true;

                Object[] activeObjects = GameObject.FindObjectsOfType(typeof(GameObject));
                foreach (GameObject activeObject in activeObjects)
                {
                    if (currentGadget.interactTags.Contains(activeObject.tag))
                    {
                        if (activeObject.name.Contains("Power"))
                        {
                            Destroy(activeObject.gameObject);
                            Statistics.botLasers.num += 1;
                        }
                        if (activeObject.name.Contains("Guard"))
                        {
                            activeObject.GetComponentInChildren<Guard>().state = GuardState.Death;
                            activeObject.GetComponentInChildren<Guard>().guardView.GetComponent<GuardView>().destroyed = true;


                            Statistics.botGuards.num += 1;
                        }
                        if (activeObject.name.Contains("Security Camera"))
                        {
                            // The SecurityCamera component is expected on the first child's first
                            // child.
                            activeObject.transform.GetChild(0).GetChild(0).GetComponent<SecurityCamera>().destroyed = true;

                            Statistics.botCameras.num += 1;
                        }
                    }
                }

            }
        }
    }
}
