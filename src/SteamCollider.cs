/*
 * A steam hazard trigger that kills the player on contact unless PlayerController2.immune is set.
 */
using UnityEngine;

public class SteamCollider : MonoBehaviour {
    private GameObject player;

    void OnTriggerEnter(Collider col)
    {
        if (!PlayerController2.immune && col.gameObject == player)
            PlayerController2.Die();
    }

    void Start()
    {
        player = GameObject.FindWithTag("MainCharacter");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
