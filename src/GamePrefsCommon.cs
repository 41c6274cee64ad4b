using UnityEngine;

/// <summary>
/// The preferences every game of the framework keeps, under the names of eBaseType; GamePrefs adds
/// the game's own in its eType and checks that no name is used twice.
/// </summary>
public class GamePrefsCommon
{
	protected enum eBaseType
	{
		GuestLastPlayDay = 0,	// day of the month of the last guest game
		GuestPlayCount = 1,		// guest games played on that day
		MaxCount,
	}

	public int guestLastPlayDay
	{
		get { return PlayerPrefs.GetInt(eBaseType.GuestLastPlayDay.ToString(), 0); }
		set { PlayerPrefs.SetInt(eBaseType.GuestLastPlayDay.ToString(), value); }
	}

	public int guestPlayCount
	{
		get { return PlayerPrefs.GetInt(eBaseType.GuestPlayCount.ToString(), 0); }
		set { PlayerPrefs.SetInt(eBaseType.GuestPlayCount.ToString(), value); }
	}
}
