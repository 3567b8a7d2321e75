/*
 * Slides a GUI coin icon toward a fixed screen point scaled by UI.aspectRatio. When it gets close
 * enough, it credits the coin, spawns a collect particle there and destroys itself.
 */
using UnityEngine;

public class CoinAnimation : MonoBehaviour {
	
	GameObject player;

	public GameObject collectParticle;
	// Use this for initialization
	void Start () {
		player = GameObject.FindWithTag("MainCharacter");
	}
	
	// Update is called once per frame
	void Update () {
		// The lerp factor 5 * deltaTime closes a fixed share of the remaining gap each frame. At
		// 0.02 s that share is 10 percent, so the icon slows as it nears the target.
		guiTexture.pixelInset = new Rect(Mathf.Lerp(guiTexture.pixelInset.x, 125 * UI.aspectRatio.x, 5 * Time.deltaTime), 
		                                 Mathf.Lerp(guiTexture.pixelInset.y, 675 * UI.aspectRatio.y, 5 * Time.deltaTime), 
		                                 30 * UI.aspectRatio.x, 30 * UI.aspectRatio.y);
		
		
		if(Vector2.Distance(new Vector2(guiTexture.pixelInset.x, guiTexture.pixelInset.y), new Vector2(125 * UI.aspectRatio.x, 675 * UI.aspectRatio.y)) < 12 * UI.aspectRatio.x){
			Statistics.coinsCollected.num++;
			if(PlayerPrefs.GetString("Coin_Hack") == "True"){
				// A stored Coin_Hack value of "True" makes each coin count twice in
				// UI.collectedCoins, while the statistic still rises by one.
				UI.collectedCoins += 2;
			}
			else{
				UI.collectedCoins += 1;
			}
			Instantiate(collectParticle, Camera.main.ScreenToWorldPoint(new Vector3(guiTexture.pixelInset.x, guiTexture.pixelInset.y, 43f)), Quaternion.identity);
			Destroy(this.gameObject);
		}
	}
}
