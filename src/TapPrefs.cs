/*
 * Offers a PlayerPrefs-style set of static calls backed by a remote key-value service. Setters
 * post the value as text. Getters fetch a key and write the reply into local PlayerPrefs under a
 * second key, because a coroutine cannot hand a value back to its caller. Start must register the
 * instance before any wrapper is called, and the most recent reply is kept in returnValue.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class TapPrefs : MonoBehaviour 
{
	/// <summary>
	/// Shared by all requests, so it holds the reply of whichever finished last.
	/// </summary>
	private static string returnValue = string.Empty;
	public static TapPrefs instance;

	void Start ()
	{
		instance = this;
	}
	
	public static void SetInt (string key, int value)
	{
		instance.StartCoroutine(SetPref(key, value.ToString()));
	}
	
	/// <summary>
	/// localPref is the PlayerPrefs key that receives the value once the reply arrives, so callers
	/// must read it later, not right after this call.
	/// </summary>
	public static void GetInt (string key, string localPref)
	{
		instance.StartCoroutine(GetPrefInt(key, localPref));
	}
	
	public static void SetFloat (string key, float value)
	{
		instance.StartCoroutine(SetPref(key, value.ToString()));
	}
	
	public static void GetFloat (string key, string localPref)
	{
		instance.StartCoroutine(GetPrefFloat(key, localPref));
	}
	
	public static void SetString (string key, string value)
	{
		instance.StartCoroutine(SetPref(key, value));
	}
	
	public static void GetString (string key, string localPref)
	{
		instance.StartCoroutine(GetPrefString(key, localPref));
	}
	
	public static bool HasKey (string key)
	{
		return true;
	}
	
	public static void DeleteKey (string key)
	{
	}
	
	public static void DeleteAll ()
	{
	}
	
	/// <summary>
	/// Sends every type as text; SetFloat's ToString uses the current culture.
	/// </summary>
	public static IEnumerator SetPref (string key, string value)
	{
		WWWForm form = new WWWForm();
		form.AddField ("key", key);
		form.AddField ("value", value);
		
		WWW w = new WWW("http://www.game-server.example/setPref.php", form);
		yield return w;
		if (w.error != null)
		{
			print (w.error);
		}
		else
		{
			Debug.Log ("SET KEY: " + w.text);
			returnValue = w.text;
			Debug.Log (returnValue);
		}
		w.Dispose();
	}

	public static IEnumerator GetPrefInt (string key, string localPref)
	{
		returnValue = string.Empty;
		WWWForm form = new WWWForm();
		form.AddField ("key", key);
		
		WWW w = new WWW("http://www.game-server.example/getPref.php", form);
		yield return w;
		Debug.Log (w.text);
		if (w.error != null)
		{
			print (w.error);
		}
		else
		{
			returnValue = w.text;
			Debug.Log (returnValue);
			// Convert.ToInt32 throws on a reply that is not integer text, and the local pref is
			// then left unchanged.
			PlayerPrefs.SetInt(localPref, Convert.ToInt32(returnValue));
		}
		w.Dispose();
	}
	
	public static IEnumerator GetPrefFloat (string key, string localPref)
	{
		returnValue = string.Empty;
		WWWForm form = new WWWForm();
		form.AddField ("key", key);
		
		WWW w = new WWW("http://www.game-server.example/getPref.php", form);
		yield return w;
		Debug.Log (w.text);
		if (w.error != null)
		{
			print (w.error);
		}
		else
		{
			returnValue = w.text;
			Debug.Log (returnValue);
			// float.Parse uses the current culture, so the reply's decimal separator must match
			// it.
			PlayerPrefs.SetFloat(localPref, float.Parse(returnValue));
		}
		w.Dispose();
	}
	
	public static IEnumerator GetPrefString (string key, string localPref)
	{
		returnValue = string.Empty;
		WWWForm form = new WWWForm();
		form.AddField ("key", key);
		
		WWW w = new WWW("http://www.game-server.example/getPref.php", form);
		yield return w;
		Debug.Log (w.text);
		if (w.error != null)
		{
			print (w.error);
		}
		else
		{
			returnValue = w.text;
			PlayerPrefs.SetString(localPref, returnValue);
		}
		w.Dispose();
	}

	/// <summary>
	/// No wrapper starts this, so callers must run it with StartCoroutine themselves.
	/// </summary>
	public static IEnumerator DeletePref (string key)
	{
		WWWForm form = new WWWForm();
		form.AddField ("key", key);
		
		WWW w = new WWW("http://www.game-server.example/deletePref.php", form);
		yield return w;
		if (w.error != null)
		{
			print (w.error);
		}
		w.Dispose();
	}
}
