/*
 * A missile that travels along its forward axis at 10 units per second and kills the player on
 * contact. While it is still past the right edge of the screen, OnGUI draws a warning icon at that
 * edge. About half the missiles also drift to the player's height before coming into view. A
 * missile destroys itself once it has left the left side of the screen.
 */
using UnityEngine;

public class Missile : MonoBehaviour
{
    GameObject player;

    int random;

    bool playerLerp;
    public Texture2D warning;
    Vector2 screenPos;

    // Use this for initialization
    void Start()
    {
        // The range is 0–99, and only values 51–99 enable tracking, a 49% chance.
        random = Random.Range(0, 100);
        if (random > 50)
            playerLerp = true;

        player = GameObject.FindWithTag("MainCharacter");
    }

    // Update is called once per frame
    void Update()
    {
        if (playerLerp)
        {
            // Height tracking happens only while the missile's screen x is beyond 1280 scaled by
            // UI.aspectRatio.x.
            if (Camera.main.WorldToScreenPoint(transform.position).x > 1280 * UI.aspectRatio.x)
                transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, player.transform.position.y, 1 * Time.deltaTime), transform.position.z);
        }

        transform.Translate(Vector3.forward * 10 * Time.deltaTime);

        // screenPos is set in OnGUI, so this uses the screen position from the previous GUI pass.
        if (screenPos.x < -10f)
            Destroy(this.gameObject);
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "MainCharacter")
        {
            if (GoogleAnalytics.instance)
            {
                GoogleAnalytics.instance.LogScreen("Killed by Missile");
            }

            Statistics.blownUp.num++;
            PlayerController2.Die();
            Destroy(this.gameObject);
        }

    }

    void OnGUI()
    {
        screenPos = Camera.main.WorldToScreenPoint(transform.position);
        if (screenPos.x > Screen.width)
        {
            // Screen points measure y up from the bottom while GUI rects measure from the top, so
            // y is flipped. The icon is then centred on it, reaching 50 scaled units above and
            // below.
            screenPos.y = Screen.height - screenPos.y;

            GUI.DrawTexture(new Rect(1180f * UI.aspectRatio.x, screenPos.y - 50f * UI.aspectRatio.y, 100f * UI.aspectRatio.x, 100f * UI.aspectRatio.y), warning);
        }
    }
}
