/*
 * Records the status string from a friend-event packet; every call to Set also marks the event
 * active, and nothing here clears the flag.
 */
using UnityEngine;
using NetRecive;
using static CRSystem;

public class EventFriendDataBase : EventDataBaseBase
{
	public void Set(EventFriendInfo packet)
	{
		isEventActive = true;
		m_EventStatus = packet.status;
	}

	public string eventStatus
	{
		get{return m_EventStatus;}
	}

	protected CRSystem.RankData m_DriveData;
	protected CRSystem.RankData m_HurdleData;
	protected CRSystem.RankData m_TotalData;


	protected string m_EventStatus;
}
