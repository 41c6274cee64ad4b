using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's text by key. The texts come from the table shipped in Resources and then from the
/// "StringTable" bundle that the title downloads; for a key the table does not hold, Get gives the
/// key itself back.
/// The table is plain text, one "key = text" a line; "\n" in a text stands for a line break.
/// </summary>
public class Localization
{
	protected static Localization ms_Instance = null;

	public static Localization instance
	{
		get
		{
			if (ms_Instance == null)
			{
				ms_Instance = new Localization();
				ms_Instance.LoadDataBase();
			}
			return ms_Instance;
		}
	}

	protected Dictionary<string, string> m_StringTable = null;

	/// <summary>
	/// Starts from the table shipped in Resources, so that the title has its texts before any
	/// bundle has been downloaded. AssetBundleManager calls this when it is made.
	/// </summary>
	public void LoadDataBase()
	{
		m_StringTable = new Dictionary<string, string>();
		ReadTable(Resources.Load("StringTable") as TextAsset);
	}

	/// <summary>
	/// The downloaded string table replaces the table. The bundle is opened once; when it is not
	/// there (not downloaded, or already read) the table stays as it is.
	/// </summary>
	public void SetLanguage()
	{
		ReadTable(AssetBundleManager.instance.GetResourceTextFile("StringTable"));
	}

	void ReadTable(TextAsset table)
	{
		if (table == null)
		{
			return;
		}

		m_StringTable = new Dictionary<string, string>();
		string[] lines = table.text.Split('\n');
		for (int i = 0; i < lines.Length; ++i)
		{
			string line = lines[i].TrimEnd('\r');
			int split = line.IndexOf(" = ");
			if (split <= 0)
			{
				continue;
			}
			m_StringTable[line.Substring(0, split).Trim()] = line.Substring(split + 3).Replace("\\n", "\n");
		}
	}

	public string Get(string key)
	{
		string text;
		if (key != null && m_StringTable.TryGetValue(key, out text))
		{
			return text;
		}
		return key;
	}
}
