/*
 * Tracks which tutorial categories have been seen, persisting each in PlayerPrefs as the string
 * TRUE or FALSE under its name, plus an integer Tutorials switch that defaults to 1 (on). Start
 * sets the static instance and loads the flags, so the static check and complete methods need it
 * to have run. While tutorials are on, Update animates shared values: uiX and uiY climb and wrap
 * at 200, and scale shrinks from 1 toward 0.5.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialSystem : MonoBehaviour {
		
	[System.Serializable]
	public class tutCategory
	{
		public string catName;
		public bool tutSeen;
	}
	public static TutorialSystem instance;
	public List<tutCategory> tutorialTypes;
	public static bool inTutorial;

	public static string currentTutorial;
	public static bool tutorialsActive;
	public static float deltaTime;
	public static float uiY;
	public static float uiX;
	public static float scale;
	public static GameObject activeGuard;
	
	void Awake () {
		useGUILayout = false;
	}

	// Use this for initialization
	void Start () {
		if (!PlayerPrefs.HasKey ("Tutorials")) {
			PlayerPrefs.SetInt ("Tutorials",1);
		}

		if (PlayerPrefs.GetInt ("Tutorials") == 0) {
			tutorialsActive = false;
		} else {
			tutorialsActive = true;
		}

		instance = this;

		UpdateTutorials ();
		
		// Captured once, so Update animates with the first frame's delta rather than each frame's.
		deltaTime = Time.deltaTime;
	}

	public void UpdateTutorials () {
		foreach (tutCategory tut in tutorialTypes) {
			if (PlayerPrefs.HasKey (tut.catName)) 
			{
				// Runs once per character of the stored string, setting the same flag each time;
				// an empty stored string leaves tutSeen unchanged.
				for(int i = 0; i < PlayerPrefs.GetString(tut.catName).Length; i++)
				{
					if(PlayerPrefs.GetString(tut.catName) == "TRUE")
					{
						tut.tutSeen = true;
					}
					else
					{
						tut.tutSeen = false;
					}
				}
			} 
			else {
				PlayerPrefs.SetString(tut.catName,"FALSE");
				tut.tutSeen = false;
			}
		}
	}

	public static bool CheckTutorial (string tutorialCat)
	{
		foreach (tutCategory tut in instance.tutorialTypes) {
			if(tut.catName == tutorialCat)
			{
				return tut.tutSeen;
			}
		}
		// Unknown categories report true, the same as a seen one.
		return true;
	}

	public static void CompleteTutorial (string tutorialCat)
	{
		foreach (tutCategory tut in instance.tutorialTypes) {
			if(tut.catName == tutorialCat)
			{
				UI.time = 1f;
				inTutorial = false;
				tut.tutSeen = true;
				PlayerPrefs.SetString(tut.catName,"TRUE");
				currentTutorial = string.Empty;
			}
		}
	}

	void Update(){
		if (tutorialsActive) {
			if(uiY >= 200){
				uiY = 0;
			}
			if(uiX >= 200){
				uiX = 0;
			}
			if(scale <= 0.5f){
				scale = 1f;
			}
			scale -= 0.2f * deltaTime;
			uiY += 100f *deltaTime;
			uiX += 100f *deltaTime;
		}
	}
}
