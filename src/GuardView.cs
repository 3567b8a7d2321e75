/*
 * A guard's sight trigger. The first time the player enters it, it points the parent Guard at the
 * player, switches the guard to Alert and shows detectedTexture. Setting destroyed, as Laser does,
 * removes the view on the next Update.
 */
using UnityEngine;

public class GuardView : MonoBehaviour
{
	public GameObject parentObject;

	public Texture2D detectedTexture;

	public bool detectedPlayer;

	public bool destroyed;

	// Use this for initialization
	void Start()
	{
		detectedPlayer = false;
	}

	void Update()
	{
		if (destroyed)
			Destroy(gameObject);
	}

	void OnTriggerEnter(Collider other)
	{
		if (!detectedPlayer && !destroyed && other.tag == "MainCharacter" && !PlayerController2.activeCameo)
		{
			parentObject.GetComponent<Guard>().currDistraction = other.gameObject;
			parentObject.GetComponent<Guard>().state = GuardState.Alert;
			detectedPlayer = true;
			renderer.material.mainTexture = detectedTexture;
		}
	}
}
