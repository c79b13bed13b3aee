using UnityEngine;

/// <summary>
/// Debug cheats, each on when its PlayerPrefs int (keyed by the Cheats name) is 1.
/// </summary>
public static class CheatMenu
{
	public static bool IsCheatEnabled(Cheats cheat)
	{
		return PlayerPrefs.GetInt(cheat.ToString(), 0) == 1;
	}
}
