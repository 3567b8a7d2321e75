using UnityEngine;

public class ClickIcon : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Removes the icon once another script has faded its alpha to zero or below.
		if(this.guiTexture.color.a <= 0)
		{
			Destroy(this.gameObject);
		}
	}
}
