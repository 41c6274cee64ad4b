/*
 * Loads per-background map settings once and serves them by map type. The first read of instance
 * instantiates the DataBase/MapDataBase prefab and keeps it across scene loads. It then fills a
 * dictionary with one MapData per MapType, each holding a theme list and a tunnel list.
 */
using UnityEngine;
using System.Collections.Generic;


public class MapData
{
	public List<ThemeInfo> themeList;
	public List<string> tunnelList;
};

public class MapDataBase : MonoBehaviour
{
	public enum MapType
	{
		BackgroundPublic,
		BackgroundHurdle,
		BackgroundTimeAttack,

		MaxMapType,
	};

	private Dictionary<MapType, MapData> m_MapdataList;

	public string m_EditModePath = string.Empty;
	public string m_Filename = string.Empty;

	protected static MapDataBase ms_Instance = null;

	public static MapDataBase instance
	{
		get
		{
			if (ms_Instance == null)
			{
				GameObject inst = Instantiate(Resources.Load("DataBase/MapDataBase")) as GameObject;
				DontDestroyOnLoad(inst);
				ms_Instance = inst.GetComponent<MapDataBase>();
				ms_Instance.LoadDataBase();
			}

			return ms_Instance;
		}
	}

	private void LoadDataBase()
	{
		m_MapdataList = new Dictionary<MapType, MapData>();

		string themeListKey = "ThemeList";
		string themeNameKey = "ThemeName";
		string loopCountKey = "LoopCount";
		string tunnelListKey = "TunnelList"; 
		// A guest has no session key to open the downloaded data base: it reads the game's own copy,
		// as the other data bases are read.
		JSONObject jsonObject = CRSystem.instance.isGuestLogin ? new JSONDataLoaderFromAssetBundle().LoadJSON(m_EditModePath, m_Filename)
			: new JSONObject(AssetBundleManager.instance.GetResourceDBFile("MapDB"));

		// Visits every type before MaxMapType in enum order and reads the JSON object named after
		// that member, so renaming a member changes the key that is looked up.
		for(MapType type = MapType.BackgroundPublic; type < MapType.MaxMapType; ++type)
		{	
			MapData mapData = new MapData();

			mapData.themeList = new List<ThemeInfo>();
			mapData.tunnelList = new List<string>();

			JSONObject mapInfoData = jsonObject.GetJSONObject(type.ToString());
			JSONObject[] themeDatas = mapInfoData.GetJSONArray(themeListKey);
			for(int i = 0; i < themeDatas.Length; ++i)
			{
				ThemeInfo info;
				info.name = themeDatas[i].GetString(themeNameKey);
				info.loopCount = themeDatas[i].GetInt(loopCountKey);
				mapData.themeList.Add(info);
			}

			// The time-attack map reads no tunnel list; its tunnelList stays empty rather than
			// null.
			if(type != MapType.BackgroundTimeAttack)
			{
				string[] tunnels = mapInfoData.GetStringArray(tunnelListKey);
				for(int i = 0; i < tunnels.Length; ++i)
				{
					mapData.tunnelList.Add(tunnels[i]);
				}
			}

			m_MapdataList.Add(type, mapData);
		}
	}

	public MapData GetMapInfo(MapType type)
	{
		// Every real map type is added at load, so only MaxMapType is missing and throws
		// KeyNotFoundException.
		return m_MapdataList[type];
	}
}
