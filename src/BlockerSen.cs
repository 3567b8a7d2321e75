/*
 * A sensor that acts when the player enters it undetected, not as a cameo and not immune: it swaps
 * its texture to detectedTexture and enables the Blocker scripts on up to two linked blockers,
 * either of which may be left null.
 */
using UnityEngine;

public class BlockerSen : MonoBehaviour
{

    public GameObject BlockerOne;
    public GameObject BlockerTwo;
    public Texture2D detectedTexture;
    public static bool detectedPlayer;

    void Start()
    {
        // The flag is static, so it is shared by all sensors and cleared whenever any sensor
        // starts.
        detectedPlayer = false;
    }

    void OnTriggerEnter(Collider other)
    {
        //once player enters, texture changes to detected and blocker scripts are enabled
        if (!detectedPlayer && other.tag == "MainCharacter" && !PlayerController2.activeCameo && !PlayerController2.immune)
        {
            renderer.material.mainTexture = detectedTexture;
            if (BlockerOne != null)
                BlockerOne.GetComponent<Blocker>().enabled = true;
            if (BlockerTwo != null)
                BlockerTwo.GetComponent<Blocker>().enabled = true;
        }
    }
}
