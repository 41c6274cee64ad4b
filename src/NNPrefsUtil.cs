using UnityEngine;

/// <summary>
/// PlayerPrefs for values PlayerPrefs has no type for: a bool is kept as the int 1 or 0.
/// </summary>
public class NNPrefsUtil
{
	public static bool GetBoolean(string key, bool defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
	}

	public static void SetBoolean(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}
}
