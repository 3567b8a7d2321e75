using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Globalization;

/// <summary>
/// File helpers of the level editor: the .lvl text is stored as Base64 of its UTF-8 bytes, and the
/// "(x, y, z)" and "(x, y, z, w)" text of Vector3 and Quaternion is read back.
/// </summary>
public class Files {

	public static string Encrypt(string text){
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
	}

	public static string Decrypt(string text){
		return Encoding.UTF8.GetString(Convert.FromBase64String(text));
	}

	// Creates the folder first, so a new designer's desktop path works.
	public static void WriteFile(string path, string text){
		string folder = Path.GetDirectoryName(path);
		if(folder != ""){
			Directory.CreateDirectory(folder);
		}
		File.WriteAllText(path, text);
	}

	public static string ReadFile(string path){
		return File.ReadAllText(path);
	}

	public static Vector3 getVector3(string text){
		float[] n = getNumbers(text);
		return new Vector3(n[0], n[1], n[2]);
	}

	public static Quaternion getQuat(string text){
		float[] n = getNumbers(text);
		return new Quaternion(n[0], n[1], n[2], n[3]);
	}

	// "(1.0, 2.0, 3.0)" gives 1, 2 and 3.
	static float[] getNumbers(string text){
		string[] parts = text.Trim().TrimStart('(').TrimEnd(')').Split(',');
		float[] n = new float[parts.Length];
		for(int i = 0; i < parts.Length; i++){
			n[i] = float.Parse(parts[i].Trim(), CultureInfo.InvariantCulture);
		}
		return n;
	}
}
