/*
 * Plays a level intro: it freezes game time and the player, then, in real time, takes eight part
 * materials from _SliceAmount 1 to 0 and from the warp colour to white. When done it restores the
 * player and the time scale, and removes only this component, leaving the GameObject in place.
 */
using UnityEngine;

public class Load : MonoBehaviour {
	
	float counter;
	Material roof;
	Material floor;
	Material wall;
	Material wall2;
	
	public Color warp;
	public Texture2D noise;
	public Texture2D gradient;
	public GameObject part1a;
	public GameObject part1b;
	public GameObject part1c;
	public GameObject part1d;
	public GameObject part2a;
	public GameObject part2b;
	public GameObject part2c;
	public GameObject part2d;
	Material roof2;
	Material floor2;
	Material wall3;
	Material wall4;
	
	void Start () {
		// Reading renderer.material gives each renderer its own material instance, so these
		// changes do not touch the shared asset.
		part1a.renderer.material.SetFloat("_SliceAmount", 1);
		part1b.renderer.material.SetFloat("_SliceAmount", 1);
		part1c.renderer.material.SetFloat("_SliceAmount", 1);
		part1d.renderer.material.SetFloat("_SliceAmount", 1);
		part2a.renderer.material.SetFloat("_SliceAmount", 1);
		part2b.renderer.material.SetFloat("_SliceAmount", 1);
		part2c.renderer.material.SetFloat("_SliceAmount", 1);
		part2d.renderer.material.SetFloat("_SliceAmount", 1);
		roof = part1a.renderer.material;
		floor = part1b.renderer.material;
		wall = part1c.renderer.material;
		wall2 = part1d.renderer.material;
		// Gameplay stays frozen and the player controller stays off until Update finishes the
		// reveal.
		Time.timeScale = 0.0f;
		GameObject.FindWithTag("MainCharacter").GetComponent<PlayerController2>().enabled = false;
		GameObject.FindWithTag("MainCharacter").transform.GetChild(0).animation.Play("Idle");
		// Both slice textures go only to the part1 materials; the part2 materials keep whatever
		// their assets hold.
		roof.SetTexture("_SliceGuide", noise);
		floor.SetTexture("_SliceGuide", noise);
		wall.SetTexture("_SliceGuide", noise);
		wall2.SetTexture("_SliceGuide", noise);
		roof.SetTexture("_SliceGuide2", gradient);
		floor.SetTexture("_SliceGuide2", gradient);
		wall.SetTexture("_SliceGuide2", gradient);
		wall2.SetTexture("_SliceGuide2", gradient);
	}
	
	void Update () {
		// Counter rises 2 per second of real time, as Start froze the time scale, so the reveal
		// spans 2.5 s. At counter 2.5 slice is 0.5 and colour is halfway from warp to white.
		counter += 2f * Time.unscaledDeltaTime;
		// Both groups share one formula: at counter 4, slice is 0.2 and the colour is 80% of the
		// way to white.
		if (counter < 5) {
			Color b = Color.Lerp(warp, Color.white, counter/5);
				roof.SetFloat("_SliceAmount", 1-(counter/5));
				floor.SetFloat("_SliceAmount", 1-(counter/5));
				wall.SetFloat("_SliceAmount", 1-(counter/5));
				wall2.SetFloat("_SliceAmount", 1-(counter/5));
				roof.SetColor("_Color", b);
				floor.SetColor("_Color", b);
				wall.SetColor("_Color", b);
				wall2.SetColor("_Color", b);
				// The part2 materials are cached here rather than in Start, so the finishing
				// branch depends on this branch having run at least once.
				roof2 = part2a.renderer.material;
				floor2 = part2b.renderer.material;
				wall3 = part2c.renderer.material;
				wall4 = part2d.renderer.material;
				Color c = Color.Lerp(warp, Color.white, counter/5);
				roof2.SetFloat("_SliceAmount", 1-(counter/5));
				floor2.SetFloat("_SliceAmount", 1-(counter/5));
				wall3.SetFloat("_SliceAmount", 1-(counter/5));
				wall4.SetFloat("_SliceAmount", 1-(counter/5));
				roof2.SetColor("_Color", c);
				floor2.SetColor("_Color", c);
				wall3.SetColor("_Color", c);
				wall4.SetColor("_Color", c);
		}
		else if (counter > 5) {
			roof.SetFloat("_SliceAmount", 0);
			floor.SetFloat("_SliceAmount", 0);
			wall.SetFloat("_SliceAmount", 0);
			wall2.SetFloat("_SliceAmount", 0);
			roof.SetColor("_Color", Color.white);
			floor.SetColor("_Color", Color.white);
			wall.SetColor("_Color", Color.white);
			wall2.SetColor("_Color", Color.white);
			roof2.SetFloat("_SliceAmount", 0);
			floor2.SetFloat("_SliceAmount", 0);
			wall3.SetFloat("_SliceAmount", 0);
			wall4.SetFloat("_SliceAmount", 0);
			roof2.SetColor("_Color", Color.white);
			floor2.SetColor("_Color", Color.white);
			wall3.SetColor("_Color", Color.white);
			wall4.SetColor("_Color", Color.white);
			// Values are set to the exact end state, because the last reveal frame stops short of
			// slice 0 and pure white.
			GameObject.FindWithTag("MainCharacter").GetComponent<PlayerController2>().enabled = true;
			Time.timeScale = 1f;
			Destroy(this);
		}
	}
}
