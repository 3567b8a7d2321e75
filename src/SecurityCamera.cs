/*
 * A security camera that raises the missile alert when the player enters its view, unless the
 * player is a cameo or immune; a cameo pass is counted as stealthed instead. detectedPlayer is
 * static, so one detection stops every camera from triggering again until MissileLauncher ends the
 * alert. Setting destroyed stops the mount's animation, turns the camera aside, and removes the
 * score trigger and the camera itself.
 */
using UnityEngine;

public class SecurityCamera : MonoBehaviour
{
    public GameObject scoreTrigger;
    public GameObject moveCamera;
    public GameObject cameraObj;
    public Texture2D detectedTexture;
    public GameObject lightField;
    public static bool detectedPlayer;
    public bool destroyed;

    private GameObject player;

    private float detectionTimer = 5.0f;

    void Start()
    {
        player = GameObject.FindWithTag("MainCharacter");
        detectedPlayer = false;
    }

    void Update()
    {
        // Within 9 units of the parent, the camera-dodge tutorial starts unless it is already
        // reported done, but not while the pistol is equipped.
        if (transform.parent.position.x - player.transform.position.x < 9)
        {
            if (GadgetHandler.currentGadget.name == "Pistol")
            {

            }
            else
            {
                if (!TutorialSystem.CheckTutorial("CameraDodge"))
                {
                    TutorialSystem.inTutorial = true;
                    TutorialSystem.currentTutorial = "CameraDodge";
                }
            }
        }
        if (destroyed)
        {
            transform.parent.parent.animation.Stop();
            transform.parent.transform.localRotation = Quaternion.Euler(new Vector3(0, 100, 0));
            Destroy(scoreTrigger);
            Destroy(this.gameObject);
        }
        if (detectedPlayer)
        {
            renderer.material.mainTexture = detectedTexture;


            // The flag clears as soon as the alert is over, though this camera keeps its detected
            // texture.
            if (!MissileLauncher.alert)
                detectedPlayer = false;
        }
    }

    //Raises the missile alert if player is detected
    void OnTriggerEnter(Collider other)
    {
        if (!detectedPlayer && !destroyed && other.tag == "MainCharacter")
        {
            //If player is not clone character and player is not immne to traps (...then player is detected)
            if (!PlayerController2.activeCameo && !PlayerController2.immune)
            {
                MissileLauncher.alert = true;
                SoundManager.updateVolume = true;
                detectedPlayer = true;
            }

            //If player is clone character
            if (PlayerController2.activeCameo)
                Statistics.camerasStealthed.num++;
        }
    }
}
