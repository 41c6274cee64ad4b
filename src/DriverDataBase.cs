using System.Collections.Generic;
using UnityEngine;

// 드라이버 데이터를 관리하는 컨테이너
public class DriverDataBase : MonoBehaviour
{
	private static DriverDataBase ms_Instance = null;
	/// <summary>
	/// The first access loads the prefab, keeps it across scene loads and parses the driver table
	/// named by its edit-mode path and file name.
	/// </summary>
	public static DriverDataBase inst
	{
		get
		{
			if (ms_Instance == null)
			{
				GameObject go = GameObject.Instantiate(Resources.Load("DataBase/DriverDataBase")) as GameObject;
				GameObject.DontDestroyOnLoad(go);
				ms_Instance = go.GetComponent<DriverDataBase>();
				ms_Instance.LoadDataBase(new JSONDataLoaderFromAssetBundle());
			}

			return ms_Instance;
		}
	}

	/// <summary>
	/// Drivers are kept in server index order, so the normal drivers come first and their list
	/// position is their server index.
	/// </summary>
	void LoadDataBase(IJSONDataLoader loader)
	{
		JSONObject jsonObject = loader.LoadJSON(m_EditModePath, m_Filename);
		JSONObject DBJsonObject = jsonObject.GetJSONObject("DriverDB");

		m_RandomFirstBuyGold = DBJsonObject.GetLong("RandomFirstBuyGold");

		JSONObject[] DriverArray = DBJsonObject.GetJSONArray("DriverList");
		for (int i = 0; i < DriverArray.Length; i++)
		{
			DriverData driverData = new DriverData();
			if (!driverData.Build(DriverArray[i]))
			{
				Debug.LogError("DriverData Build Failed");
				continue;
			}

			m_DriverList.Add(driverData);
		}

		m_DriverList.Sort(delegate(DriverData a, DriverData b) { return a.serverIndex.CompareTo(b.serverIndex); });
	}

	/// <summary>
	/// Null when no driver has this server index.
	/// </summary>
	public DriverData GetDriverDataFromServerIndex(long serverIndex)
	{
		foreach (DriverData data in m_DriverList)
		{
			if (data.serverIndex == serverIndex)
			{
				return data;
			}
		}
		return null;
	}

	/// <summary>
	/// Null when no driver has this client index; the first match wins.
	/// </summary>
	public DriverData GetDriverDataFromClientIndex(long clientIndex)
	{
		foreach (DriverData data in m_DriverList)
		{
			if (data.clientIndex == clientIndex)
			{
				return data;
			}
		}
		return null;
	}

	public List<DriverData> GetDriverList()
	{
		return m_DriverList;
	}

	/// <summary>
	/// Counts the normal drivers only, the ones CRSystem keeps by server index; random drivers
	/// are left out.
	/// </summary>
	public int GetDriverListCount()
	{
		int count = 0;
		foreach (DriverData data in m_DriverList)
		{
			if (!data.isRandom)
			{
				count++;
			}
		}
		return count;
	}

	public RandomDriverData randomDriverdata
	{
		get { return m_RandomDriverData; }
	}

	/// <summary>
	/// Gold price of the first random driver draw; the server sends the price of later draws.
	/// </summary>
	public long randomFirstBuyGold
	{
		get { return m_RandomFirstBuyGold; }
	}

	public string m_EditModePath = string.Empty;
	public string m_Filename = string.Empty;

	protected List<DriverData> m_DriverList = new List<DriverData>();
	protected RandomDriverData m_RandomDriverData = new RandomDriverData();
	protected long m_RandomFirstBuyGold;
}
