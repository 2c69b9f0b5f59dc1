// Stand-in for the PlayerPrefsX helper: keeps an int array in PlayerPrefs as one comma-joined string.
using UnityEngine;

public static class PlayerPrefsX
{
	// A key never set gives an empty array.
	public static int[] GetIntArray(string key)
	{
		string text = PlayerPrefs.GetString(key, "");
		if (text == "")
		{
			return new int[0];
		}
		string[] parts = text.Split(',');
		int[] values = new int[parts.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			values[i] = int.Parse(parts[i]);
		}
		return values;
	}

	public static void SetIntArray(string key, int[] value)
	{
		PlayerPrefs.SetString(key, string.Join(",", value));
	}
}
