/*
 * Keeps the Thanksgiving-event reward table, where each entry ties a run distance to a prize type,
 * an untyped parameter and an index. Entries sit in one list in insertion order, and every lookup
 * scans it and returns the first match or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventThanksgivingDayDefines
{
	public enum eThanksgivingPrizeType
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



public class EventThanksgivingDayData
{
	/// <summary>
	/// Until this runs, prizeType stays MaxCount, which is past the last real prize kind.
	/// </summary>
	public void Init(int index,
	                 int distance,
	                 EventThanksgivingDayDefines.eThanksgivingPrizeType prizeType,
	                 object param)
	{
		m_Distance = distance;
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
	
	public int runDistance
	{
		get{return m_Distance;}
	}
	
	public EventThanksgivingDayDefines.eThanksgivingPrizeType prizeType
	{
		get{return m_PrizeType;}
	}
	
	public object param
	{
		get{return m_Param;}
	}
	
	protected int m_Distance;
	protected int m_Index;
	protected object m_Param;
	protected string m_RewardTextID;
	
	protected EventThanksgivingDayDefines.eThanksgivingPrizeType m_PrizeType = EventThanksgivingDayDefines.eThanksgivingPrizeType.MaxCount;
}

public class EventThanksgivingDayDataBase : EventDataBaseBase
{

	/// <summary>
	/// Run distance is the unique key: with entries at 100 and 200, adding another at 100 logs a
	/// warning and is dropped. Indexes may repeat, and GetDataByIndex then gives the earliest one.
	/// </summary>
	public void AddData(EventThanksgivingDayData data)
	{
		if(_GetDataByRunDistance(data.runDistance) != null)
		{
			Debug.LogWarning("Same is EventThanksgivingDayData inviteCount index");
			return;
		}
		
		m_DataContainer.Add(data); 
	}	
	
	public EventThanksgivingDayData GetData(int runDistance)
	{
		return _GetDataByRunDistance(runDistance);
	}
	
	public EventThanksgivingDayData GetDataByIndex(int index)
	{
		return _GetDataByDataIndex(index);
	}
	
	private EventThanksgivingDayData _GetDataByDataIndex(int index)
	{
		foreach(EventThanksgivingDayData data in m_DataContainer)
		{
			if(data.index == index)
			{
				return data;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Walks the list to count it; the result equals the list's Count.
	/// </summary>
	public int DataMaxCount()
	{
		int count = 0;
		foreach(EventThanksgivingDayData data in m_DataContainer)
		{
			count++;
		}
		return count;
	}
	
	private EventThanksgivingDayData _GetDataByRunDistance(int runDistance)
	{
		foreach(EventThanksgivingDayData data in m_DataContainer)
		{
			if (data.runDistance == runDistance)
			{
				return data;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the live list, so anything a caller adds to it skips the duplicate check in AddData.
	/// </summary>
	public List<EventThanksgivingDayData> GetContainer()
	{
		return m_DataContainer;
	}
	
	protected List<EventThanksgivingDayData> m_DataContainer = new List<EventThanksgivingDayData>();
	
}
