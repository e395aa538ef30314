// Stand-in for the PlayerPrefsX helper script: int arrays and bools kept in PlayerPrefs
// (an array as comma-separated numbers, a bool as 1 or 0).
using System;
using UnityEngine;

public class PlayerPrefsX
{
	public static void SetIntArray(string key, int[] values)
	{
		PlayerPrefs.SetString(key, string.Join(",", values));
	}

	public static int[] GetIntArray(string key)
	{
		string text = PlayerPrefs.GetString(key, "");
		if (text == "") {
			return new int[0];
		}
		return Array.ConvertAll(text.Split(','), int.Parse);
	}

	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key)) {
			return GetIntArray(key);
		}
		int[] values = new int[defaultSize];
		for (int i = 0; i < defaultSize; i++) {
			values[i] = defaultValue;
		}
		return values;
	}

	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static bool GetBool(string key)
	{
		return PlayerPrefs.GetInt(key, 0) == 1;
	}
}
