/*
 * An in-game level section editor drawn with IMGUI. New Section clears the scene, keeping objects
 * whose names contain the light or camera names, and spawns the base Level prefab. Save Section
 * writes each remaining root object's name, position and rotation to an encrypted .lvl file named
 * by the title field, and Load Section reads that file back and instantiates the matching prefabs.
 * Collapsible lists spawn traps, environment pieces and guards at a fixed point, and every list
 * button is ignored while comboBoxControl.isClicked() returns true.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level : MonoBehaviour
{
	/// <summary>
	/// Open state of the three collapsible lists; each header button flips one of these.
	/// </summary>
	bool showTraps = false;
	bool showEnvironment = false;
	bool showGuards = false;
	
	GameObject level;
	
	Vector2 scrollPosition;
	
	GUIContent[] comboBoxList;
	private ComboBox comboBoxControl;
	public static int snap = 1;
	private Texture2D background;
	private GUIStyle listStyle = new GUIStyle();
	
	string title = "Test Section";
	
	void Start ()
	{
		comboBoxList = new GUIContent[9];
		comboBoxList[0] = new GUIContent("Level 1");
		comboBoxList[1] = new GUIContent("Level 2");
		comboBoxList[2] = new GUIContent("Level 3");
		comboBoxList[3] = new GUIContent("Level 4");
		comboBoxList[4] = new GUIContent("Level 5");
		comboBoxList[5] = new GUIContent("Level 6");
		comboBoxList[6] = new GUIContent("Level 7");
		comboBoxList[7] = new GUIContent("Level 8");
		comboBoxList[8] = new GUIContent("Level 9");
	
		listStyle.normal.textColor = Color.white;
		// Hovered list entries get a 2x2 texture as their background.
		listStyle.onHover.background = listStyle.hover.background = new Texture2D(2, 2);
		listStyle.padding.left = listStyle.padding.right = listStyle.padding.top = listStyle.padding.bottom = 4;
		
		// The combo box starts on "Level 1" and offers the nine entries above.
		comboBoxControl = new ComboBox(new Rect(100, 130, 100f, 20f), comboBoxList[0], comboBoxList, "button", "box", listStyle);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnGUI ()
	{
		GUILayout.Space(20);
		if (GUILayout.Button ("New Section"))
		{
			level = GameObject.Find ("Level");
			Destroy(level);
			// The objects are collected before the new Level is spawned, so the fresh prefab is
			// not in this list; Unity also defers Destroy to the end of the frame.
			GameObject[] gos = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
			foreach (GameObject go in gos)
			{
				// Matching uses a substring of the name, so any object whose name contains either
				// phrase survives the clear.
				if (!go.name.Contains("Directional light") && !go.name.Contains("Main Camera"))
				{
					Destroy(go);
				}
			}
			
			level = (GameObject)Instantiate(Resources.Load ("Prefabs/Environment/Level"), Vector3.zero, Quaternion.identity);
			level.name = "Level";
		}
		if (GUILayout.Button ("Save Section"))
		{
			var section = "";
			level = GameObject.Find ("Level");
			GameObject[] gos = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
			foreach (GameObject go in gos)
			{
				// Only root objects are saved, so children travel with their parent prefab. The
				// Level object is excluded because New Section recreates it.
				if (go.transform.parent == null && !go.name.Contains("Directional light") && !go.name.Contains("Main Camera") && go != level)
				{
					// Stripping "(Clone)" turns, for example, "Laser Trap(Clone)" into "Laser
					// Trap", the prefab name that Load Section looks up. The scene object itself
					// is renamed.
					if (go.name.Contains("(Clone)"))
					{
						var text = "(Clone)";
						go.name = go.name.Remove(go.name.IndexOf(text), text.Length);
					}
					// Each entry has the form name:position:rotation and entries are separated by
					// ';', so object names must not contain ':' or ';'.
					section += go.name + ":" + go.transform.position + ":" + go.transform.rotation + ";";
				}
			}
			
			// Drops the trailing ';'; with no saveable objects the string stays empty.
			section = section.TrimEnd(';');
			var encrypted = Files.Encrypt(section);
			print(section);
			Files.WriteFile(@"c://Users/LevelDesigner/Desktop/" + title + ".lvl", encrypted);
		}
		
		if (GUILayout.Button ("Load Section"))
		{
			
			// Loads the section saved under the title in the field.
			var section = Files.ReadFile(@"c://Users/LevelDesigner/Desktop/" + title + ".lvl");
			section = Files.Decrypt(section);
			
			// RemoveEmptyEntries makes an empty file load nothing rather than one blank entry.
			var entries = section.Split(new char[] {';'}, System.StringSplitOptions.RemoveEmptyEntries);
			foreach (var s in entries)
			{
				// fields[1] and fields[2] hold the Vector3 and Quaternion text written by Save
				// Section, which Files.getVector3 and Files.getQuat parse back.
				var fields = s.Split (':');
				// Each entry is looked up in the folders the lists below place from: traps,
				// environment, then characters (guards).
				Object prefab = Resources.Load("Prefabs/Traps/" + fields[0]) ?? Resources.Load("Prefabs/Environment/" + fields[0]) ?? Resources.Load("Prefabs/Characters/" + fields[0]);
				Instantiate(prefab, Files.getVector3(fields[1]), Files.getQuat (fields[2]));
			}
		}

		GUILayout.Space (10);
		// The title typed here names the file for both saving and loading.
		title = GUILayout.TextField (title);
		
		GUILayout.Space (30);
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width (250f));
		if (GUILayout.Button ("Traps", GUILayout.Width (200f)) && !comboBoxControl.isClicked())
		{
			showTraps = !showTraps;
		}
		
		if (showTraps)
		{
			// LoadAll runs on every OnGUI pass while the list is open, so the buttons follow the
			// folder's current contents.
			Object[] traps = Resources.LoadAll ("Prefabs/Traps");
			foreach (Object go in traps)
			{
				if (GUILayout.Button (go.name, GUILayout.Width(150)) && !comboBoxControl.isClicked())
				{
					// New pieces appear at a fixed spawn point with rotation (270, 180, 0), the
					// same as the guard buttons below.
					Instantiate(go, new Vector3(-25.67187f, -18.48882f, 60.11183f), Quaternion.Euler(new Vector3(270, 180, 0)));
				}
			}
		}
		
		if (GUILayout.Button ("Environment", GUILayout.Width (200f)) && !comboBoxControl.isClicked())
		{
			showEnvironment = !showEnvironment;
		}
		
		if (showEnvironment)
		{
			Object[] envs = Resources.LoadAll ("Prefabs/Environment");
			foreach (Object go in envs)
			{
				if (GUILayout.Button (go.name, GUILayout.Width(150)) && !comboBoxControl.isClicked())
				{
					Instantiate(go, new Vector3(-25.67187f, -18.48882f, 60.11183f), Quaternion.Euler(new Vector3(270, 180, 0)));
				}
			}
		}
		
		if (GUILayout.Button ("Guards", GUILayout.Width (200f)) && !comboBoxControl.isClicked())
		{
			showGuards = !showGuards;
		}
		
		if (showGuards)
		{
			if (GUILayout.Button ("Guard", GUILayout.Width(150)) && !comboBoxControl.isClicked())
			{
				Instantiate(Resources.Load("Prefabs/Characters/Guard"), new Vector3(-25.67187f, -18.48882f, 60.11183f), Quaternion.Euler(new Vector3(270, 180, 0)));
			}
			if (GUILayout.Button ("Guard Baton", GUILayout.Width(150)) && !comboBoxControl.isClicked())
			{
				Instantiate(Resources.Load("Prefabs/Characters/Guard_Baton"), new Vector3(-25.67187f, -18.48882f, 60.11183f), Quaternion.Euler(new Vector3(270, 180, 0)));
			}
			if (GUILayout.Button ("Guard Gun", GUILayout.Width(150)) && !comboBoxControl.isClicked())
			{
				Instantiate(Resources.Load("Prefabs/Characters/Guard_Gun"), new Vector3(-25.67187f, -18.48882f, 60.11183f), Quaternion.Euler(new Vector3(270, 180, 0)));
			}
		}
		
		GUILayout.EndScrollView();
		// The combo box is drawn last, so its dropdown appears over the scroll view's buttons.
		comboBoxControl.Show();
	}
}
