using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Static GameObject helpers of the race and the lobby.
/// </summary>
public class GOStatic
{
	/// <summary>
	/// Hangs child under parent keeping its local position, rotation and scale, as an effect or a
	/// pooled object set up before it is attached expects. No child (a mode that makes none) hangs nothing.
	/// </summary>
	public static void SetParent(GameObject child, GameObject parent)
	{
		if (child != null)
		{
			child.SetParent(parent);
		}
	}

	/// <summary>
	/// The camera that draws t: the nearest one in the UI tree above t (on an ancestor or under one),
	/// else the main camera.
	/// </summary>
	public static Camera GetCamera(Transform t)
	{
		for (Transform node = t; node != null; node = node.parent)
		{
			Camera camera = node.GetComponentInChildren<Camera>();
			if (camera != null)
			{
				return camera;
			}
		}
		return Camera.main;
	}

	/// <summary>
	/// A UTC time from the server as local time. The server writes "yyyy-MM-dd HH:mm:ss", with
	/// milliseconds or a "UTC" mark after it that are cut off, or a plain "yyyyMMdd" date.
	/// </summary>
	public static DateTime ConvertUtcToDateTime(string utcTime)
	{
		string[] split = utcTime.Split(new char[] { 'U', 'T', 'C', '.' });
		string[] formats = new string[] { "yyyy-MM-dd HH:mm:ss", "yyyyMMddHHmmss", "yyyyMMdd" };
		DateTime utc = DateTime.ParseExact(split[0].Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
		return utc.ToLocalTime();
	}
}
