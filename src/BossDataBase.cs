using System.Collections.Generic;
using UnityEngine;

// 보스 데이터를 관리하는 컨테이너: 보스 목록은 프리팹에 직렬화되어 있다
public class BossDataBase : MonoBehaviour
{
	private static BossDataBase ms_Instance = null;
	/// <summary>
	/// The first access loads the prefab that holds the boss list and keeps it across scene loads.
	/// </summary>
	public static BossDataBase instance
	{
		get
		{
			if (ms_Instance == null)
			{
				GameObject go = GameObject.Instantiate(Resources.Load("DataBase/BossDataBase")) as GameObject;
				GameObject.DontDestroyOnLoad(go);
				ms_Instance = go.GetComponent<BossDataBase>();
			}

			return ms_Instance;
		}
	}

	/// <summary>
	/// Bosses by position; the server numbers them from 1 in the same order. Null out of range.
	/// </summary>
	public BossData GetBossData(int index)
	{
		if (index < 0 || index >= m_BossDataList.Count)
		{
			return null;
		}
		return m_BossDataList[index];
	}

	/// <summary>
	/// Takes each boss's unlock points from the server; bosses the reply leaves out keep theirs.
	/// </summary>
	public void SetServerInfo(NetRecive.BossInfo packet)
	{
		m_CurBossCount = Mathf.Min(packet.bossListCount, m_BossDataList.Count);

		for (int i = 0; i < packet.bossListCount; i++)
		{
			BossData bossData = GetBossData(packet.GetBossType(i) - 1);
			if (bossData == null)
			{
				Debug.LogWarning("BossDataBase.SetServerInfo : unknown boss type " + packet.GetBossType(i));
				continue;
			}

			bossData.point = packet.GetPoint(i);
			bossData.curPoint = bossData.point;
		}
	}

	/// <summary>
	/// Drops the points gained in the last run, going back to the synced points.
	/// </summary>
	public void ClearGainUnlockPoint()
	{
		foreach (BossData bossData in m_BossDataList)
		{
			bossData.curPoint = bossData.point;
		}
	}

	/// <summary>
	/// A boss beaten at a level gains that many unlock points for this run.
	/// </summary>
	public void SetBossUnlockPoint(int bossIndex, int bossLevel)
	{
		BossData bossData = GetBossData(bossIndex);
		if (bossData == null)
		{
			return;
		}

		bossData.curPoint += bossLevel;
	}

	/// <summary>
	/// The boss's unlock points including this run's gain; 0 for an unknown boss.
	/// </summary>
	public int GetBossUnlockPoint(int bossIndex)
	{
		BossData bossData = GetBossData(bossIndex);
		if (bossData == null)
		{
			return 0;
		}

		return bossData.curPoint;
	}

	/// <summary>
	/// How many bosses the server reported; 0 until its boss info arrives.
	/// </summary>
	public int curBossCount
	{
		get { return m_CurBossCount; }
	}

	public List<BossData> m_BossDataList = new List<BossData>();

	protected int m_CurBossCount = 0;
}
