using System;
using UnityEngine;

/// <summary>
/// The player's account as the server last reported it: currencies, tires, settings, record
/// stats and the equipment worn by the selected driver. Changing gold, trophies or tires tells the
/// screens that show them.
/// </summary>
public class PlayerDataBase
{
	private static PlayerDataBase ms_Instance = null;

	public static PlayerDataBase instance
	{
		get
		{
			if (ms_Instance == null)
			{
				ms_Instance = new PlayerDataBase();
			}

			return ms_Instance;
		}
	}

	/// <summary>
	/// Tires recover by time only while the player holds fewer than this.
	/// </summary>
	public static int tireLimitMax
	{
		get { return ms_TireLimitMax; }
	}

	private static int ms_TireLimitMax = 5;

	public event Action<long> Event_ChangedGold;
	public event Action<long> Event_ChangedTrophy;
	public event Action<int> Event_UpdateTireCount;

	/// <summary>
	/// Takes the account from the user info reply; the equipment is set apart from the slot info.
	/// </summary>
	public void SetServerData(NetRecive.UserInfo data)
	{
		goldAmount = data.gold;
		trophyCount = data.trophyCnt;
		tireCount = (int)data.tireCnt;
		tireRemainTime = data.tireRemainSecs;

		canPresent = data.canPresent;
		isPrivacyAgree = data.isProfileDisplayAgreement;
		nickname = data.nickName;
		profileImageUrl = data.pictureUrl;

		inviteCount = data.friendInviteCnt;
		winRivalCount = data.rivalWinCount;
		sendTireScore = data.dormancyScore;

		isExistGroup = data.isExistGroup;
		isRewardCompleteFlag = data.isRewardCompleteFlag;
		resetTime = data.newWeekStart;

		play_Distance_Init = data.maxDistance;
		distanceTotal = data.totalDistance;
		speed = data.maxSpeed;
		play_EarnGold_Init = data.maxGold;
		play_MaxCombo_Init = data.maxCombo;
		play_ComboTotal_Init = data.totalCombo;
		play_EarnScore_Init = data.maxScore;
		play_ExchangePoint_Init = data.maxPoint;
		play_Gold_Init = data.goldAmt;
		play_Gold_Use = data.goldUse;
		play_LoopPlayCount_Init = data.playCount;
		obs_Collision_Init = data.crashCount;
		obs_MaxSpeedCrash_Init = data.maxSpeedCrashCount;
		obs_KillPolice_Init = data.totalCarDestroyCount;
		conLevel_Up_Init = data.jumpCount;
		play_UseSpeedItem_Init = data.item1Use;
		play_UseExchangeCoinItem_Init = data.item2Use;
		play_UseMagnetCatchItem_Init = data.item3Use;
		play_UseCarCrashFeverItem_Init = data.item4Use;
		play_UseCrashCatchItem_Init = data.item5Use;
		play_UseCarMagnetItem_Init = data.item6Use;
		play_UseSpeedMaxItem_Init = data.item7Use;
	}

	/// <summary>
	/// After a tire was sent: the send score, and gold when sending to a dormant friend paid some.
	/// </summary>
	public void ApplySendGiftTire(HTTP_SendGiftTire sendTire)
	{
		sendTireScore = sendTire.dormancyScore;

		if (sendTire.dormancyGoldAmt > 0)
		{
			goldAmount = goldAmount + sendTire.dormancyGoldAmt;
		}
	}

	#region currency
	public long goldAmount
	{
		get { return m_GoldAmount; }
		set
		{
			m_GoldAmount = value;
			if (Event_ChangedGold != null)
				Event_ChangedGold(m_GoldAmount);
		}
	}

	public long trophyCount
	{
		get { return m_TrophyCount; }
		set
		{
			m_TrophyCount = value;
			if (Event_ChangedTrophy != null)
				Event_ChangedTrophy(m_TrophyCount);
		}
	}

	public int tireCount
	{
		get { return m_TireCount; }
		set
		{
			m_TireCount = value;
			if (Event_UpdateTireCount != null)
				Event_UpdateTireCount(m_TireCount);
		}
	}

	/// <summary>
	/// Seconds until the next tire recovers.
	/// </summary>
	public float tireRemainTime
	{
		get { return m_TireRemainTime; }
		set { m_TireRemainTime = value; }
	}

	public long money
	{
		get { return goldAmount; }
		set { goldAmount = value; }
	}
	#endregion

	#region equipment
	/// <summary>
	/// Every slot goes back to locked.
	/// </summary>
	public void ClearSlot()
	{
		for (int i = 0; i < m_SlotState.Length; i++)
		{
			m_SlotState[i] = EquipSlotDefines.eSlotState.Lock;
		}
	}

	public void SetSlotState(EquipSlotDefines.eSlotType slotType, EquipSlotDefines.eSlotState slotState)
	{
		m_SlotState[(int)slotType] = slotState;
	}

	public EquipSlotDefines.eSlotState GetSlotState(EquipSlotDefines.eSlotType slotType)
	{
		return m_SlotState[(int)slotType];
	}

	public void ClearEquipItem()
	{
		for (int i = 0; i < equipitemslot.Length; i++)
		{
			equipitemslot[i] = null;
		}
	}

	/// <summary>
	/// For a driver that cannot wear equipment: no slot is open and nothing is worn.
	/// </summary>
	public void ClearEquipItemByDriver()
	{
		ClearSlot();
		ClearEquipItem();
	}

	public void SetEquipItem(EquipItemDynamicData itemData, EquipSlotDefines.eSlotType slotType)
	{
		equipitemslot[(int)slotType] = itemData;
	}

	/// <summary>
	/// Null when nothing is worn in the slot.
	/// </summary>
	public EquipItemDynamicData GetEquipItemData(EquipSlotDefines.eSlotType slotType)
	{
		return equipitemslot[(int)slotType];
	}

	/// <summary>
	/// Worn items by slot; an empty slot holds null.
	/// </summary>
	public EquipItemDynamicData[] equipitemslot = new EquipItemDynamicData[(int)EquipSlotDefines.eSlotType.MaxCount];
	#endregion

	/// <summary>
	/// Whether friends may send this player tires.
	/// </summary>
	public bool canPresent = true;
	public bool isPrivacyAgree = false;
	public string nickname = string.Empty;
	public string profileImageUrl = string.Empty;

	/// <summary>
	/// Invites sent since login, and how many may be sent: 30, the invite event's last milestone.
	/// The server's running total is inviteCount.
	/// </summary>
	public int InviteFriendCount = 0;
	public int AvailableInviteCount = 30;
	public int inviteCount = 0;

	public int winRivalCount = 0;
	public int sendTireScore = 0;

	public bool isExistGroup = false;
	public bool isRewardCompleteFlag = false;
	public string resetTime = string.Empty;

	#region record
	public long play_Distance_Init;
	public long distanceTotal;
	public long speed;
	public long play_EarnGold_Init;
	public long play_MaxCombo_Init;
	public long play_ComboTotal_Init;
	public long play_EarnScore_Init;
	public long play_ExchangePoint_Init;
	public long play_Gold_Init;
	public long play_Gold_Use;
	public long play_LoopPlayCount_Init;
	public long obs_Collision_Init;
	public long obs_MaxSpeedCrash_Init;
	public long obs_KillPolice_Init;
	public long conLevel_Up_Init;
	public long play_UseSpeedItem_Init;
	public long play_UseExchangeCoinItem_Init;
	public long play_UseMagnetCatchItem_Init;
	public long play_UseCarCrashFeverItem_Init;
	public long play_UseCrashCatchItem_Init;
	public long play_UseCarMagnetItem_Init;
	public long play_UseSpeedMaxItem_Init;
	#endregion

	protected long m_GoldAmount = 0;
	protected long m_TrophyCount = 0;
	protected int m_TireCount = 0;
	protected float m_TireRemainTime = 0.0f;
	protected EquipSlotDefines.eSlotState[] m_SlotState = new EquipSlotDefines.eSlotState[(int)EquipSlotDefines.eSlotType.MaxCount];
}
