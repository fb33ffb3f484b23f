using UnityEngine;
/// <summary>
/// Bools kept in PlayerPrefs as ints, 1 for true, so a missing key reads false.
/// </summary>
public static class Prefs
{
	public static void SetBool(string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static bool GetBool(string key)
	{
		return PlayerPrefs.GetInt(key) == 1;
	}
}
