/*
 * Reads and writes the saved values through PlayerPrefs, keeping a bool as the int 1 or 0 under
 * its key, so GetBool and GetInt read the same entry.
 */
using UnityEngine;

/// <summary>
/// What the game keeps between runs, stored in PlayerPrefs under each key's name.
/// </summary>
public static class PlayerData {
	/// <summary>
	/// A key's stored name is its member name, so renaming a member loses the value saved under the
	/// old name.
	/// </summary>
	public enum Keys {
		NO_ADS_PURCHASED,
		HAS_SHOWN_CHOMP_HINTS,
		TOTAL_BRAINS_EATEN,
		TOTAL_SOLO_QUICKPLAYS_WON,
		TOTAL_SOLO_CLASSICS_WON,
		TOTAL_SOLO_ZOMBIEAPOCALYPSES_WON
	}

	/// <summary>
	/// Any nonzero int reads as true: SetInt of 5 under a key makes GetBool give true.
	/// </summary>
	public static bool GetBool(Keys key, bool defaultValue) {
		return GetInt(key, defaultValue ? 1 : 0) != 0;
	}

	public static void SetBool(Keys key, bool value) {
		SetInt(key, value ? 1 : 0);
	}

	public static int GetInt(Keys key, int defaultValue) {
		return PlayerPrefs.GetInt(key.ToString(), defaultValue);
	}

	public static void SetInt(Keys key, int value) {
		PlayerPrefs.SetInt(key.ToString(), value);
	}

	public static void DebugListValues() {
		foreach (Keys key in System.Enum.GetValues(typeof(Keys))) {
			Debug.Log(string.Format("PlayerData - {0} = {1}", key, GetInt(key, 0)));
		}
	}
}
