/*
 * Turns the server's list of named content switches into a lookup that answers whether a feature
 * may run. Build maps each name onto eContentsName by comparing it with the enum member names.
 * IsContentsActive treats a feature as allowed whenever the switch data is missing.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventServerControlDataBase : EventDataBaseBase
{
	public enum eContentsName
	{
		SendTire = 0,
		RequestPresent,
		SendPresent,
		RivalChaseEvent,
		GoHome,
		CharacterRewardSell,
		loginAttendEvent,
		SAJU_2014,
		LetterEvent,
		AwardEvent,
		AwardEventResult,
		AwardTop5,
		Big100000000Event,

		MaxCount,
	};

	public class ActiveContantsData
	{
		public bool m_IsEnable;

		public eContentsName m_eContentsName = eContentsName.MaxCount;
	};

	private Dictionary<eContentsName, ActiveContantsData> m_Container;
	
	/// <summary>
	/// Returns true when the store is inactive or the content has no entry, so only an explicit
	/// false from the server turns a feature off. Checking the flag first also keeps the container
	/// from being read while it is still null before Build.
	/// </summary>
	public bool IsContentsActive(eContentsName eContents)
	{
		if (!isEventActive)
		{
			return true;
		}
		
		if (!m_Container.ContainsKey(eContents))
		{
			return true;
		}
		
		ActiveContantsData data = m_Container[eContents];
		
		return (data.m_IsEnable);
	}


	/// <summary>
	/// A null or empty list, or one in which no name matches an enum member, leaves the store
	/// inactive. Matching is exact and case-sensitive, so sendTire is ignored. A repeated name lets
	/// the later isEnable win, because MakeContentsData reuses the existing entry.
	/// </summary>
	public void Build(NetRecive.ServerEventControl serverData)
	{
		isEventActive = true;

		m_Container = new Dictionary<EventServerControlDataBase.eContentsName, EventServerControlDataBase.ActiveContantsData>();
		
		
		if(serverData.serverControlList == null)
		{
			if(Glocalization.instance.spec.isDebugLog)
			{			
				Debug.Log("EventServerDisableContentsDataBase() serverData.serverControlList == null");
			}
			
			isEventActive = false;
		}
		else if (serverData.serverControlList.Length == 0)
		{
			if(Glocalization.instance.spec.isDebugLog)
			{			
				Debug.Log("EventServerDisableContentsDataBase() serverData.serverControlList.Length == 0");
			}
			
			isEventActive = false;
		}

		if (!isEventActive)
		{
			if(Glocalization.instance.spec.isDebugLog)
			{			
				Debug.Log("EventServerDisableContentsDataBase() isEventActive == false");
			}
			
			return;
		}
		
		for (int i = 0; i < serverData.serverControlList.Length; ++i)
		{
			string contentsName = serverData.GetContentsName(i);
			bool isEnable = serverData.GetIsEnable(i);
			
			for (int j = 0; j < (int)eContentsName.MaxCount; ++j)
			{
				eContentsName currentValue = (eContentsName)j;
				
				if(currentValue.ToString() == contentsName)
				{
					ActiveContantsData data =  MakeContentsData(currentValue);

					data.m_IsEnable = isEnable;
				}
			}
		}
		
		if (m_Container.Count == 0)
		{
			isEventActive = false;
		}
	}

	protected ActiveContantsData MakeContentsData(eContentsName eContents)
	{
		ActiveContantsData data = null;
		if (m_Container.ContainsKey(eContents))
		{
			data = m_Container[eContents];
		}
		else
		{
			data = new ActiveContantsData();
			data.m_eContentsName = eContents;
			m_Container.Add(eContents, data);
		}
		return data;
	}

};
