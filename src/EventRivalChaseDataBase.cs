/*
 * Keeps the rival-chase reward table, where each entry pairs a rival win count with a prize type,
 * an untyped parameter and an index. Entries sit in one list in insertion order, and every lookup
 * scans it linearly and returns the first match or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventRivalChaseDefines
{
	public enum eRivalPrizeType
	{
		Turbo = 0,
		OneShot,
		BestOil,
		Emergency,
		Gold,
		Trophy,
		ItemPackage,
		MaxCount,
	}
}



public class EventRivalChaseData
{
	/// <summary>
	/// Until this runs, prizeType reads as MaxCount, which is past the last real prize kind.
	/// </summary>
	public void Init(int index,
	                 int rivalWinCount,
	                 EventRivalChaseDefines.eRivalPrizeType prizeType,
	                 object param)
	{
		m_RivalWinCount = rivalWinCount;
		m_PrizeType = prizeType;
		m_Param = param;
		m_Index = index;
	}
	
	public string rewardTextID
	{
		get { return m_RewardTextID;}
		set { m_RewardTextID = value;}
	}
	
	public int index
	{
		get{return m_Index;}
	}
	
	public int rivalWinCount
	{
		get{return m_RivalWinCount;}
	}
	
	public EventRivalChaseDefines.eRivalPrizeType prizeType
	{
		get{return m_PrizeType;}
	}
	
	public object param
	{
		get{return m_Param;}
	}
	
	protected int m_RivalWinCount;
	protected int m_Index;
	protected object m_Param;
	protected string m_RewardTextID;
	
	protected EventRivalChaseDefines.eRivalPrizeType m_PrizeType = EventRivalChaseDefines.eRivalPrizeType.MaxCount;
}

public class EventRivalChaseDataBase : EventDataBaseBase
{

	/// <summary>
	/// The win count is the unique key: with entries at 3 and 5, adding another at 5 logs a warning
	/// and keeps the first. Index values are not checked, so GetDataByIndex returns the earliest
	/// entry with a given index.
	/// </summary>
	public void AddData(EventRivalChaseData data)
	{
		if(_GetDataByRivalWinCount(data.rivalWinCount) != null)
		{
			Debug.LogWarning("Same is EventInviteFriendData inviteCount index");
			return;
		}

		m_DataContainer.Add(data); 
	}


	public EventRivalChaseData GetData(int rivalWinCount)
	{
		return _GetDataByRivalWinCount(rivalWinCount);
	}

	public EventRivalChaseData GetDataByIndex(int index)
	{
		return _GetDataByRivalIndex(index);
	}
	
	private EventRivalChaseData _GetDataByRivalIndex(int index)
	{
		foreach(EventRivalChaseData data in m_DataContainer)
		{
			if(data.index == index)
			{
				return data;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Counts by walking the list, so the result equals the list's Count.
	/// </summary>
	public int DataMaxCount()
	{
		int count = 0;
		foreach(EventRivalChaseData data in m_DataContainer)
		{
			count++;
		}
		return count;
	}

	private EventRivalChaseData _GetDataByRivalWinCount(int rivalWinCount)
	{
		foreach(EventRivalChaseData data in m_DataContainer)
		{
			if (data.rivalWinCount == rivalWinCount)
			{
				return data;
			}
		}
		return null;
	}

	public List<EventRivalChaseData> GetContainer()
	{
		return m_DataContainer;
	}

	protected List<EventRivalChaseData> m_DataContainer = new List<EventRivalChaseData>();
	
}
