/*
 * Moves a drone beside the player and has it collect coins from a static list shared by all
 * instances. Each frame it eases toward an offset from the player, targets the nearest listed coin
 * within 12 units, drops out-of-range coins at a lower x than itself, and extends a line renderer
 * beam to the target before collecting it.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompanionBot : MonoBehaviour {

	private GameObject playerObj;
	public static List<CollectCoin> coins = new List<CollectCoin>();
	private float searchTimer;
	public GameObject[] objs;
	private float counter;
	private Transform head;

	// Use this for initialization
	void Start () {
		// Start needs an object tagged MainCharacter, because Update reads its position every
		// frame.
		playerObj = GameObject.FindGameObjectWithTag ("MainCharacter");
		head = transform.Find("Drone/BOT/Body/Cover");
	}
	// Update is called once per frame
	void Update () {

		if (MainMenu3.inMenu) {
			if(!MainMenu3.firstGadget.name.Contains("Bot")){
				Destroy (gameObject);
			}
			// Lerp clamps its factor at 1, so at 60 fps x closes about a third of the gap per
			// frame (20 × 0.0167) and z about a twelfth.
			transform.position = new Vector3(Mathf.Lerp(transform.position.x, playerObj.transform.position.x - 1,20* Time.deltaTime), 1, Mathf.Lerp(transform.position.z, playerObj.transform.position.z + 1, 5* Time.deltaTime));
			transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
		} else {
			transform.position = new Vector3(Mathf.Lerp(transform.position.x, playerObj.transform.position.x - 1.5f,20* Time.deltaTime), 1.8f, Mathf.Lerp(transform.position.z, playerObj.transform.position.z, 5* Time.deltaTime));
			transform.Find("Drone").animation.CrossFade("MoveForward");
		}
		// Destroyed coins are dropped first, so the first entry is a live coin.
		coins.RemoveAll(c => c == null);
		if (coins.Count > 0) {
			// Starts from the first coin even if it is out of range, which is why the range is
			// checked again below.
			GameObject nearest = coins[0].gameObject;
			// Iterates a copy so that removing coins inside the loop does not disturb the
			// enumeration.
			foreach (CollectCoin coin in coins.ToArray()) {
				if(coin != null){
					GameObject gameGo = coin.gameObject;
					if(Vector3.Distance(gameGo.transform.position, transform.position) < 12) {
						if (Vector3.Distance(gameGo.transform.position, transform.position) < Vector3.Distance(nearest.transform.position, transform.position)) {
							nearest = gameGo;
						}
					} else {
						if(gameGo.transform.position.x < transform.position.x){
							coins.Remove (coin);
						}
					}
				}
			}
			if(nearest != null){
				if (Vector3.Distance(nearest.transform.position, transform.position) < 12) {
					transform.Find("Drone").animation.CrossFade("UseActive");
					counter += Time.deltaTime;
					// The beam lasts 0.125 s: at counter 0.0625 its tip sits halfway from the head
					// to the coin.
					if(counter * 8 < 1){
						gameObject.GetComponent<LineRenderer>().enabled = true;
						gameObject.GetComponent<LineRenderer>().SetPosition(0, head.position + new Vector3(0,-0.1f,0.35f));
						gameObject.GetComponent<LineRenderer>().SetPosition(1, Vector3.Lerp (head.position, nearest.transform.position, counter * 8));
					} else {
						counter = 0;
						coins.Remove(nearest.GetComponent<CollectCoin>());
						nearest.GetComponent<CollectCoin>().Collect();
						coins.Remove(nearest.GetComponent<CollectCoin>());
						Statistics.botCoins.num++;
					}

					transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(nearest.transform.position - transform.position), Time.deltaTime * 5);
				} else {
					if (!MainMenu3.inMenu) {
						transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(0,90,0)), Time.deltaTime * 5);
					}
					gameObject.GetComponent<LineRenderer>().enabled = false;
				}
			}
		} else {
			if (!MainMenu3.inMenu) {
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(0,90,0)), Time.deltaTime * 5);
			}
			gameObject.GetComponent<LineRenderer>().enabled = false;
		}
	}
}
