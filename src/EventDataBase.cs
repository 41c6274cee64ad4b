/*
 * Holds one lazily created, process-wide set of per-event stores and hands them out through
 * read-only properties. The first read of instance constructs the object and runs Init. Init makes
 * a fresh store of each kind and only then passes the whole set to EventDataBaseBuilder.Build.
 * UpdateServerData and the two setter methods forward incoming values into individual stores, and
 * Reset repeats Init, which replaces every store with a new one.
 */
using UnityEngine;
using static CRSystem;
using NetRecive;

public class EventDataBase
{
	/// <summary>
	/// Init replaces each of these references, so a caller that keeps a store across Reset keeps
	/// the old object, not the one the getters now return.
	/// </summary>
	protected EventCarSaleDataBase m_EventCarSaleDataBase;
	protected EventCarClassUpDataBase m_EventCarClassUpDataBase;
	protected EventTireGiftDataBase m_EventTireGiftDataBase;
	protected EventCarGotyaSaleDataBase m_EventCarGotyaSaleDataBase;
	protected EventTradeCarDataBase m_EventTradeCarDataBase;
	protected EventPointGotyaDataBase m_EventPointGotyaDataBase;
	protected EventGrandPrixDataBase m_EventGrandPrixDataBase;
	protected EventServerControlDataBase m_EventServerControlDataBase;
	protected EventFriendDataBase m_EventFriendDataBase;
	protected EventDummyUserDataBase m_EventDummyUserDataBase;
	protected EventRivalChaseDataBase m_EventRivalChaseDataBase;
	protected EventThanksgivingDayDataBase m_EventThankgivingDataBase;	
	protected EventPushEquipmentGotyaDataBase m_EventPushEquipmentGotyaDataBase;	
	protected EventMillionPromotionDataBase m_EventMillionPromotionDataBase;

	/// <summary>
	/// Created on the first read of instance; no other code assigns it.
	/// </summary>
	private static EventDataBase ms_Instance = null;

	public static EventDataBase instance
	{
		get
		{
			if (ms_Instance == null)
			{
				ms_Instance = new EventDataBase();
				ms_Instance.Init();
			}
			
			return ms_Instance;
		}
	}

	/// <summary>
	/// Copies server-sent settings into the stores: gacha trophy costs, the trade-car and
	/// point-gacha activity flags, the per-content switches (which Build rebuilds from scratch),
	/// and the value put in APMManager.serverSendPercent. It needs Init to have run, which the
	/// instance getter guarantees.
	/// </summary>
	public void UpdateServerData(ServerEventControl serverData)
	{
		m_EventCarGotyaSaleDataBase.trophyCost = serverData.carGachaTrophyCost;
		m_EventCarGotyaSaleDataBase.retryTrophyCost = serverData.carGachaRetryTrophyCost;

		m_EventTradeCarDataBase.isEventActive = serverData.isTradeCarEvent;

		m_EventPointGotyaDataBase.isEventActive = serverData.isPointGachaEvent;

		m_EventServerControlDataBase.Build(serverData);
		
		CRSystem.APMManager.serverSendPercent = serverData.apmRate1000;
	}


	public EventCarSaleDataBase carSaleDataBase
	{
		get{return m_EventCarSaleDataBase;}
	}

	public EventCarClassUpDataBase carClassUpDataBase
	{
		get{return m_EventCarClassUpDataBase;}
	}

	public EventTireGiftDataBase tireGiftDataBase
	{
		get{return m_EventTireGiftDataBase;}
	}

	public EventCarGotyaSaleDataBase carGotyaSaleDataBase
	{
		get{return m_EventCarGotyaSaleDataBase;}
	}

	public EventTradeCarDataBase tradeCarDataBase
	{
		get{return m_EventTradeCarDataBase;}
	}

	public EventPointGotyaDataBase pointGotyaDataBase
	{
		get{return m_EventPointGotyaDataBase;}
	}

	public EventGrandPrixDataBase grandPrixDataBase
	{
		get{return m_EventGrandPrixDataBase;}
	}

	public EventServerControlDataBase serverControlDataBase
	{
		get{return m_EventServerControlDataBase;}
	}

	public EventFriendDataBase eventFriendDataBase
	{
		get{return m_EventFriendDataBase;}
	}

	public EventDummyUserDataBase eventDummyUserDataBase
	{
		get{return m_EventDummyUserDataBase;}
	}

	public EventRivalChaseDataBase eventRivalChaseDataBase
	{
		get{return m_EventRivalChaseDataBase;}
	}

	public EventThanksgivingDayDataBase eventThanksgivingDayDataBase
	{
		get{return m_EventThankgivingDataBase;}
	}

	public void UpdatPushEquipmentGotyaData(int idx, string gotyakey)
	{		
		m_EventPushEquipmentGotyaDataBase.AddData(idx, gotyakey);
	}

	public EventPushEquipmentGotyaDataBase eventPushEquipmentGotya
	{
		get{return m_EventPushEquipmentGotyaDataBase;}
	}

	public void SetEventMillionPromotionRewardType(int rewardType)
	{		
		m_EventMillionPromotionDataBase.SetRewardType(rewardType);
	}

	public EventMillionPromotionDataBase eventMillionPromotionDataBase
	{
		get{return m_EventMillionPromotionDataBase;}
	}
	

	/// <summary>
	/// Discards all event state, including anything applied by UpdateServerData, and runs the
	/// builder again over fresh stores.
	/// </summary>
	public void Reset()
	{
		Init();
	}

	protected void Init()
	{
		m_EventCarSaleDataBase = new EventCarSaleDataBase();
		m_EventCarClassUpDataBase = new EventCarClassUpDataBase();
		m_EventTireGiftDataBase = new EventTireGiftDataBase();
		m_EventCarGotyaSaleDataBase = new EventCarGotyaSaleDataBase();
		m_EventTradeCarDataBase = new EventTradeCarDataBase();
		m_EventPointGotyaDataBase = new EventPointGotyaDataBase();
		m_EventGrandPrixDataBase = new EventGrandPrixDataBase();
		m_EventServerControlDataBase = new EventServerControlDataBase();

		m_EventFriendDataBase = new EventFriendDataBase();
		m_EventDummyUserDataBase = new EventDummyUserDataBase();
		m_EventRivalChaseDataBase = new EventRivalChaseDataBase();
		m_EventThankgivingDataBase = new EventThanksgivingDayDataBase();
		m_EventPushEquipmentGotyaDataBase = new EventPushEquipmentGotyaDataBase();
		m_EventMillionPromotionDataBase = new EventMillionPromotionDataBase();

		// Runs last so that every store above already exists when the builder receives them.
		EventDataBaseBuilder.Build(this);
	}


}
