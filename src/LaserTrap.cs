/*
 * Drives a laser trap that uses the first six entries of lasers: it picks a pattern, turns the
 * matching beams on, and keeps them in step with the global LevelGeneration.laserOn switch. Start
 * randomises the pattern unless overrideRandom is set or a non-Jump type was set in the scene,
 * then applies it through LaserHandler. Update counts whether the player jumped or slid past,
 * hides all beams while lasers are globally off, and reapplies the pattern when they return. While
 * the trap is ahead of the player, Update also raises tutorials and either moves the trap or
 * applies disableTrap and the timed trapOverride.
 */
using UnityEngine;

public enum LaserType
{ Jump, Slide, ActiveMove}
public class LaserTrap : MonoBehaviour
{

    public bool disableTrap;
    public bool trapOverride;
    private int currentActiveLaser;
    private float moveTimer;
    public GameObject[] guards;
    public GameObject[] lasers;
    public LaserType laserType;
    public float laserMoveSpeed;
    private int randomSet;
    /// <summary>
    /// Seconds accumulated while trapOverride is set; once the total passes 3, the override ends.
    /// </summary>
    public float overrideTimer;

    public int chanceOfChange;
    bool changed, moveDirection;

    public bool overrideRandom;
    private bool passed;

    private GameObject player;
    /// <summary>
    /// Holds last frame's LevelGeneration.laserOn, so that the frame on which lasers switch back on
    /// can be spotted.
    /// </summary>
    private bool flash;

    // Use this for initialization
    void Start()
    {
        changed = false;
		player = GameObject.FindWithTag ("MainCharacter");
        chanceOfChange = Random.Range(0, 0);
        trapOverride = false;
        // Only traps left at the default Jump type are randomised; a Slide or ActiveMove type set
        // in the inspector is kept.
        if (!overrideRandom && laserType == LaserType.Jump)
        {
            // The integer Random.Range excludes 12, giving 0–11: 0–3 is Jump, 4–7 Slide and 8–11
            // ActiveMove, each one third.
            randomSet = Random.Range(0, 12);
            if (randomSet < 4)
            {
                laserType = LaserType.Jump;
            }
            else if (randomSet < 8)
            {
                laserType = LaserType.Slide;
            }
            else if (randomSet <= 12)
            {
                laserType = LaserType.ActiveMove;
            }
        }


        guards = GameObject.FindGameObjectsWithTag("Guard");
        LaserHandler();

        flash = LevelGeneration.laserOn;
    }

    // Update is called once per frame
    void Update()
    {
        if (!passed)
        {
            // The player counts as past once within 0.1 units of the parent's x; for example,
            // parent x 30 and player x 29.95 counts. passed limits each trap to one count. A
            // height above 1 scores a jump; otherwise the animator's Sliding flag scores a slide,
            // and if neither holds nothing is scored.
            if (player.transform.position.x + 0.1f > transform.parent.position.x)
            {
                passed = true;
                if (player.transform.position.y > 1)
                {
                    Statistics.lasersJumped.num++;
                }
                else if (player.GetComponentInChildren<Animator>().GetBool("Sliding"))
                {
                    Statistics.lasersSlid.num++;
                }
            }
        }

        // All six beams are hidden while lasers are globally off, as they are during a missile
        // barrage.
        if (!LevelGeneration.laserOn)
        {
            lasers[0].SetActive(false);
            lasers[1].SetActive(false);
            lasers[2].SetActive(false);
            lasers[3].SetActive(false);
            lasers[4].SetActive(false);
            lasers[5].SetActive(false);
        }

        // On the first frame that lasers are back on, the pattern is reapplied, because the block
        // above hid every beam.
        if (!flash && LevelGeneration.laserOn)
        {
            LaserHandler();
        }

        flash = LevelGeneration.laserOn;

        // Tutorials, movement and disabling run only while the trap is still ahead of the player.
        if (transform.position.x > player.transform.position.x)
        {
            if (!MissileLauncher.alert)
            {
                if (transform.position.z > -5.0f)
                {
                    // Within 6 units of the parent, a tutorial starts unless CheckTutorial reports
                    // it. The tutorial is "LaserPistol" when a pistol of upgrade level 3 or higher
                    // is equipped, and otherwise is named after the type, such as "LaserSlide".
                    if (transform.parent.position.x - player.transform.position.x < 6)
                    {
                        if (GadgetHandler.currentGadget.name == "Pistol" && GadgetHandler.currentGadget.upgradeLevel >= 3)
                        {
                            if (!TutorialSystem.CheckTutorial("LaserPistol"))
                            {
                                // TutorialSystem.deltaTime is recorded only when no tutorial was
                                // already running.
                                if (!TutorialSystem.inTutorial)
                                    TutorialSystem.deltaTime = Time.deltaTime;

                                TutorialSystem.inTutorial = true;
                                TutorialSystem.currentTutorial = "LaserPistol";
                            }
                        }
                        else
                        {
                            if (!TutorialSystem.CheckTutorial("Laser" + laserType.ToString()))
                            {
                                if (!TutorialSystem.inTutorial)
                                    TutorialSystem.deltaTime = Time.deltaTime;

                                TutorialSystem.inTutorial = true;
                                TutorialSystem.currentTutorial = "Laser" + laserType.ToString();
                            }
                        }
                    }
                }
            }

            if (overrideRandom)
            {
                // -Vector3.left equals Vector3.right, so the trap's grandparent moves along its
                // own x axis at laserMoveSpeed units per second.
                transform.parent.parent.transform.Translate(-Vector3.left * Time.deltaTime * laserMoveSpeed);
            }
            else
            {
                if (chanceOfChange > 0 && !changed)
                {
                    if (transform.position.x - player.transform.position.x < -12)
                    {
                        randomSet = Random.Range(0, 12);
                        if (randomSet < 4)
                        {
                            laserType = LaserType.Jump;
                        }
                        else if (randomSet < 8)
                        {
                            laserType = LaserType.Slide;
                        }
                        else if (randomSet <= 12)
                        {
                            laserType = LaserType.ActiveMove;
                        }
                        changed = true;
                    }

                }
                if (trapOverride)
                {
                    overrideTimer += 1 * Time.deltaTime;
                    if (overrideTimer > 3)
                    {
                        trapOverride = false;
                    }
                }
                // While disableTrap is set and no override is running, every beam is switched off
                // each frame, which wins over the pattern from LaserHandler.
                if (disableTrap && !trapOverride)
                {
                    foreach (var laser in lasers)
                    {
                        laser.SetActive(false);
                    }
                }
            }
        }
    }

    //Laser Trap handler, changes which lasers are active and depends on what type the laser trap is set as
    private void LaserHandler()
    {
        // This is the same passing check as in Update, so a player who is already past the trap
        // when it starts, or when lasers come back on, is counted here; passed still keeps it to
        // one count.
        if (!passed)
        {
            if (player.transform.position.x + 0.1f > transform.parent.position.x)
            {
                passed = true;
                if (player.transform.position.y > 1)
                {
                    Statistics.lasersJumped.num++;
                }
                else if (player.GetComponentInChildren<Animator>().GetBool("Sliding"))
                {
                    Statistics.lasersSlid.num++;
                }
            }
        }

        // Jump turns beams 0–2 off and 3–5 on. Slide turns off only beam 5. ActiveMove leaves only
        // beam 0 on and starts its animation if it is not already playing.
        if (laserType == LaserType.Jump)
        {
            lasers[0].SetActive(false);
            lasers[1].SetActive(false);
            lasers[2].SetActive(false);

            lasers[3].SetActive(true);
            lasers[4].SetActive(true);
            lasers[5].SetActive(true);
        }
        if (laserType == LaserType.Slide)
        {
            lasers[0].SetActive(true);
            lasers[1].SetActive(true);
            lasers[2].SetActive(true);

            lasers[3].SetActive(true);
            lasers[4].SetActive(true);
            lasers[5].SetActive(false);
        }
        if (laserType == LaserType.ActiveMove)
        {
            lasers[0].SetActive(true);
            lasers[1].SetActive(false);
            lasers[2].SetActive(false);

            lasers[3].SetActive(false);
            lasers[4].SetActive(false);
            lasers[5].SetActive(false);

            if (!lasers[0].animation.isPlaying)
                lasers[0].animation.Play();
        }
    }
}
