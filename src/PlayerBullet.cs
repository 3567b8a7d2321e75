/*
 * Moves a bullet in a straight line toward the interactiveObject assigned at spawn, slows time as
 * it nears, and resolves the hit on contact. Start aims once, 2 units above the target if it has a
 * Guard. Within 1 unit, Update shakes the camera, plays effects, and counts and handles the target
 * by name. OnDestroy puts the time scale back to normal.
 */
using UnityEngine;
using GooglePlayGames;

public class PlayerBullet : MonoBehaviour {

    public float bulletSpeed;
    private float bulletOffset;
    public GameObject interactiveObject;
    public GameObject particle;
    public bool taser;
    public GameObject explosionSound;


	// Use this for initialization
	void Start () {
        if (interactiveObject.GetComponent<Guard>())
        {
            bulletOffset = 2;
            transform.LookAt(interactiveObject.transform.position + new Vector3(0, bulletOffset, 0));
        }
        else
        {
            transform.LookAt(interactiveObject.transform);
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (interactiveObject != null)
        {
            // Translate moves in local space along the aim set in Start, so a moving target is not
            // followed, while the distance checks use its current position.
            transform.Translate(Vector3.forward * bulletSpeed * Time.deltaTime);

            if (Vector3.Distance(transform.position, interactiveObject.transform.position + new Vector3(0, bulletOffset, 0)) < 3)
            {
                // Within 3 units, time runs at a tenth of normal speed until the bullet is
                // destroyed.
                Time.timeScale = .1f;

            }

            if (Vector3.Distance(transform.position, interactiveObject.transform.position + new Vector3(0, bulletOffset, 0)) < 1)
            {
                CameraController.originPosition = Camera.main.transform.position;
                CameraController.originRotation = Camera.main.transform.rotation;

                CameraController.shake = true;

                Instantiate(particle, transform.position, Quaternion.identity);

                // Sound is spawned only when the stored effects volume is above 0, and it plays at
                // that volume.
                if (PlayerPrefs.GetFloat("Effects Volume") > 0)
                {
                    GameObject soundObj = GameObject.Instantiate(explosionSound, transform.position, Quaternion.identity) as GameObject;
                    soundObj.audio.volume = PlayerPrefs.GetFloat("Effects Volume");
                }

                // The target's name picks the statistic, and the taser flag splits the shot and
                // tasered counts. A guard is set to Death rather than destroyed.
                if (interactiveObject.name.Contains("Power"))
                {
                    if (taser)
                    {
                        Statistics.lasersTasered.num += 1;
                    }
                    else
                    {
                        Statistics.lasersShot.num += 1;
                    }

                    Destroy(interactiveObject.gameObject);
                    Destroy(this.gameObject);
                }
                if (interactiveObject.name.Contains("Guard"))
                {
					((PlayGamesPlatform)Social.Active).IncrementAchievement ("YOUR_ACHIEVEMENT_ID", 1, (bool success) => {
					});

                   if (taser)
                    {
                        Statistics.guardsTasered.num += 1;
                    }
                    else
                    {
                        Statistics.guardsShot.num += 1;
                    }

                    interactiveObject.GetComponent<Guard>().state = GuardState.Death;
                   Destroy(this.gameObject);

                }
                if (interactiveObject.name.Contains("Camera") || interactiveObject.name.Contains("BlockerSen"))
                {
                    if (taser)
                    {
                        Statistics.camerasTasered.num += 1;
                    }
                    else
                    {
                        Statistics.camerasShot.num += 1;
                    }

                    Destroy(interactiveObject.gameObject);
                   Destroy(this.gameObject);

                }

            }
        }

	}
    void OnDestroy()
    {
        Time.timeScale = 1;
    }
}
