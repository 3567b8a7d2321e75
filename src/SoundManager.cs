/*
 * Applies the stored volumes to music and effect sources only in an Update after some code sets
 * the static updateVolume flag, and then clears the flag. Start seeds both volumes to 1 when none
 * are stored. Music plays track 0 in the menu and track 1 in game. Effect 0 sounds while
 * MissileLauncher.alert holds, and that is checked only at a refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {

	public List<GameObject> soundEffects = new List<GameObject>();
	public List<GameObject> music = new List<GameObject>();

	public static bool updateVolume;
	public static float musicVolume = 1f;
	public static float effectsVolume = 1f;

	public void Start(){
		updateVolume = true;
		// Only the effects key is checked, and both defaults are written together.
		if(!PlayerPrefs.HasKey("Effects Volume")){
			PlayerPrefs.SetFloat("Effects Volume", 1f);
			PlayerPrefs.SetFloat("Music Volume", 1f);
		}
		effectsVolume = PlayerPrefs.GetFloat("Effects Volume");
		musicVolume = PlayerPrefs.GetFloat("Music Volume");
	}

	public void Update(){
		if(updateVolume){
			effectsVolume = PlayerPrefs.GetFloat("Effects Volume");
			musicVolume = PlayerPrefs.GetFloat("Music Volume");

			Music ();
			SoundEffects();

			updateVolume = false;
		}
	}

	public void Music(){
		foreach(GameObject _music in music){
			if(_music.audio.volume != PlayerPrefs.GetFloat("Music Volume")){
				_music. audio.volume = PlayerPrefs.GetFloat("Music Volume");
			}
		}

		if(MainMenu3.inMenu){
			music[1].audio.Stop();
			// Play restarts track 0 at every refresh while in the menu.
			music[0].audio.Play();
		}
		else{
			if(!music[1].audio.isPlaying){
				music[0].audio.Stop();
				music[1].audio.Play();
			}
		}
	}

	public void SoundEffects(){
		foreach(GameObject _effect in soundEffects){
			if(_effect.audio.volume != PlayerPrefs.GetFloat("Effects Volume")){
				_effect. audio.volume = PlayerPrefs.GetFloat("Effects Volume");
			}
		}
		
		if(MissileLauncher.alert){
			if(!soundEffects[0].audio.isPlaying){
				soundEffects[0].audio.volume = PlayerPrefs.GetFloat("Effects Volume");
				soundEffects[0].audio.Play();
			}
		}
		else{
			soundEffects[0].audio.Stop();
		}
	}
}
