/*
 * A single laser beam that blinks briefly whenever lasers are switched back on, and handles
 * whatever touches it. While it blinks it cannot kill the player, but clones are still destroyed.
 * Guards are killed only during the parent trap's override. Player and clone hits also destroy the
 * beam's parent object.
 */
using UnityEngine;

public class Laser : MonoBehaviour 
{
    private GameObject player;
    private bool shimmer;
    private bool flash;
    private float counter;

    //Initialize variables
    void Start()
    {
        player = GameObject.FindWithTag("MainCharacter");
        // Starting from the current state means that a level which begins with lasers on does not
        // blink.
        shimmer = LevelGeneration.laserOn;
    }

    //On update, if lasers were switched off and are now on, flash the laser
    void Update()
    {
        if (!shimmer && LevelGeneration.laserOn)
            flash = true;

        shimmer = LevelGeneration.laserOn;

        if (flash)
        {
            // Timeline: visible up to 0.2 s, hidden to 0.5 s, visible to 0.7 s, hidden to 1 s,
            // then shown again and the blink ends.
            counter += Time.deltaTime;

            if (counter > 1f)
            {
                flash = false;
                counter = 0f;
                renderer.enabled = true;
            }
            else if (counter > 0.7f)
                renderer.enabled = false;
            else if (counter > 0.5f)
                renderer.enabled = true;
            else if (counter > 0.2f)
                renderer.enabled = false;
        }
    }

    //Only kills player when the laser is not flashing
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "CloneCharacter")
        {
            Instantiate(Resources.Load("Particles/Death Particle"), col.transform.position + new Vector3(0, 2, 0), Quaternion.identity);
            // Freeing the Clone gadget and zeroing UI.coolDownTimerOne resets that gadget when its
            // clone is destroyed.
            if (GadgetHandler.firstGadget.name == "Clone")
            {
                GadgetHandler.firstGadget.inUse = false;
                UI.coolDownTimerOne = 0f;
            }
            Destroy(transform.parent.gameObject);
            Destroy(col.gameObject);
        }

        if (col.gameObject == player && !PlayerController2.immune && !flash)
        {
            Statistics.fried.num++;
            PlayerController2.Die();
            Destroy(transform.parent.gameObject);

            if (GoogleAnalytics.instance)
            {
                GoogleAnalytics.instance.LogScreen("Killed By Laser");
            }
        }

        // Guards die only while the parent LaserTrap has trapOverride set, and only once, because
        // the Death state is checked. Removing the BoxCollider stops further hits.
        if (col.gameObject.GetComponent<Guard>() && col.GetComponent<Guard>().state != GuardState.Death && transform.parent.GetComponent<LaserTrap>().trapOverride)
        {
            Statistics.guardsFried.num++;
            col.GetComponent<Guard>().state = GuardState.Death;
            col.GetComponent<Guard>().guardView.GetComponent<GuardView>().destroyed = true;
            Destroy(col.GetComponent<BoxCollider>());
        }
    }
}
