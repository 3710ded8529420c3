using UnityEngine;

/// <summary>
/// Bools and arrays kept in PlayerPrefs: a bool as the int 1 or 0, an array as one string of its
/// values separated by commas. A missing key gives the default asked for.
/// </summary>
public class PlayerPrefsX
{
	public static void SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}
	
	public static bool GetBool(string name, bool defaultValue)
	{
		if (!PlayerPrefs.HasKey(name))
		{
			return defaultValue;
		}
		return PlayerPrefs.GetInt(name) == 1;
	}
	
	public static void SetIntArray(string key, int[] intArray)
	{
		string[] parts = new string[intArray.Length];
		for (int i = 0; i < intArray.Length; i++)
		{
			parts[i] = intArray[i].ToString();
		}
		PlayerPrefs.SetString(key, string.Join(",", parts));
	}
	
	/// <summary>
	/// A missing key gives defaultSize entries of defaultValue.
	/// </summary>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		string[] parts = ReadParts(key);
		int[] result = new int[parts == null ? defaultSize : parts.Length];
		for (int i = 0; i < result.Length; i++)
		{
			result[i] = parts == null ? defaultValue : int.Parse(parts[i]);
		}
		return result;
	}
	
	public static void SetBoolArray(string key, bool[] boolArray)
	{
		int[] values = new int[boolArray.Length];
		for (int i = 0; i < boolArray.Length; i++)
		{
			values[i] = boolArray[i] ? 1 : 0;
		}
		SetIntArray(key, values);
	}
	
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{
		int[] values = GetIntArray(key, defaultValue ? 1 : 0, defaultSize);
		bool[] result = new bool[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			result[i] = values[i] == 1;
		}
		return result;
	}
	
	private static string[] ReadParts(string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return null;
		}
		string stored = PlayerPrefs.GetString(key);
		return stored.Length == 0 ? new string[0] : stored.Split(',');
	}
}
