/*
 * Moves an obstacle toward a side or lower position once the player comes within range of it, and
 * kills the player on contact. Each frame Update measures the x gap to the player and, while
 * LevelGeneration.blockerOn holds, eases the chosen axes toward their targets. OnTriggerEnter logs
 * the death, counts it in Statistics.splatted and calls PlayerController2.Die, unless the player
 * is immune or blockers are off.
 */
using UnityEngine;

public class Blocker : MonoBehaviour
{
    private GameObject player;
    private float playerDis;

    public float ActivateDic;
    public bool Side;
    public bool Botton;
    //Location of sidePosition and BottomPosition
    public float SidePosition;
    public float LowerPosition;

    void OnTriggerEnter(Collider col)
    {
        if (!PlayerController2.immune && col.gameObject == player && LevelGeneration.blockerOn)
        {
			if (GoogleAnalytics.instance)
            {
				GoogleAnalytics.instance.LogScreen("Killed by Blocker");
			}
            Statistics.splatted.num++;
            PlayerController2.Die();
        }
    }

    void Start()
    {
        collider.enabled = true;
        player = GameObject.FindWithTag("MainCharacter");
    }

    void Update()
    {
        // Positive while the blocker is still ahead of the player; for example, blocker x 50 and
        // player x 42 give 8.
        playerDis = transform.position.x - player.transform.position.x;
        
        //position Y and Z when approriate conditions have been met
        if (LevelGeneration.blockerOn)
        {
            if (Side && playerDis < ActivateDic)
            {
                // A lerp factor of 2 * deltaTime closes about 3% of the remaining gap per frame at
                // 60 fps, so the movement slows as it nears the target.
                transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Lerp(transform.position.z, SidePosition, 2f * Time.deltaTime));
            }
            if (Botton && playerDis < ActivateDic)
            {
                transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, LowerPosition, 2f * Time.deltaTime), transform.position.z);
            }
        }
        
    }
}
