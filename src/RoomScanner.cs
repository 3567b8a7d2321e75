/*
 * Pressing S starts a scan bar that drops from a height of 8 at 5 units per second. If it gets to
 * 1.5 while the player is moving, detected is set and the bar slows to 1 unit per second. At 0 the
 * scan ends and the bar resets to 8. textures needs two entries: index 0 for normal and index 1
 * for detected.
 */
using UnityEngine;

public class RoomScanner : MonoBehaviour {
    private GameObject player;

    public static bool scan = false;
    private float scanY = 8;

    public static bool detected;

    public Texture2D[] textures;

    void Start()
    {
        player = GameObject.FindWithTag("MainCharacter");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
            scan = true;

        if (scan)
        {
            if (detected)
                scanY -= 1 * Time.deltaTime;
            else
                scanY -= 5 * Time.deltaTime;
            
            // Falling from 8 at 5 units per second, the bar reaches the 1.5 mark after 1.3
            // seconds.
            if (scanY <= 1.5f && !PlayerController2.stopMoving)
                detected = true;
            
            if (scanY <= 0)
                scan = false;
        }
        else
         scanY = 8f;
        

        if (detected)
            renderer.material.mainTexture = textures[1];
        else
            renderer.material.mainTexture = textures[0];
        
        // The bar follows the player's x and z, using the scan height for y.
        transform.localPosition = new Vector3(player.transform.position.x, scanY, player.transform.position.z);
    }

}
