using System;
using System.Collections.Generic;
using UnityEngine;

//////////////////////////////////////////////////////
// GlobalRankingDataBase
// : 글로벌 랭킹(래더) 정보를 서버에서 받아 저장
//////////////////////////////////////////////////////
public class GlobalRankingDataBase
{
	/// <summary>
	/// Minutes the ladder data is kept before the ranking popup asks the server again.
	/// </summary>
	protected const int DB_UPDATE_INTERVAL_MINUTES = 5;

	private static GlobalRankingDataBase ms_Instance = null;

	public static GlobalRankingDataBase instance
	{
		get
		{
			if (ms_Instance == null)
			{
				ms_Instance = new GlobalRankingDataBase();
			}

			return ms_Instance;
		}
	}

	/// <summary>
	/// Replaces the class table with the server's classes, keyed by class.
	/// </summary>
	public void UpdateClassData(NetRecive.GlobalRankingInfo packet)
	{
		m_ClassDataContainer.Clear();

		int count = packet.classList == null ? 0 : packet.classList.Length;
		for (int i = 0; i < count; i++)
		{
			GlobalRankingClassData classData = new GlobalRankingClassData();
			classData.init(packet.ladderClassNo(i), packet.startValue(i), packet.endValue(i), packet.standType(i),
			               packet.upgradeRange(i), packet.downGradeRange(i), packet.rewardQuantity(i), packet.rewardTypeName(i));
			m_ClassDataContainer[classData.m_eClassType] = classData;
		}
	}

	public void UpdateCommonData(NetRecive.GlobalRankingCommon packet)
	{
		m_CommonData.Init(packet);
	}

	/// <summary>
	/// Replaces the group's user list, best score first; rank is the position from 1. The entry
	/// whose user id is the player's own is marked as me, and its rank is the player's.
	/// </summary>
	public void UpdateGroupData(NetRecive.GlobalRankingList packet)
	{
		m_UserDataList.Clear();

		string myUserID = SocialPlatformDataBase.instance.userData.gameServerUserID;

		int count = packet.groupList == null ? 0 : packet.groupList.Length;
		for (int i = 0; i < count; i++)
		{
			CRSystem.RankData rankData = new CRSystem.RankData();
			rankData.userId = packet.channelUserId(i);
			rankData.nickname = packet.nickName(i);
			rankData.imageUrl = packet.pictureUrl(i);
			rankData.carNo = packet.carNo(i);
			rankData.carClass = CRSystem.GetCarClassType(packet.carClass(i));
			rankData.score = packet.score(i);
			rankData.isMe = (rankData.userId == myUserID);
			rankData.eGlobalRankClass = m_CommonData.m_eClassType;
			m_UserDataList.Add(rankData);
		}

		m_UserDataList.Sort(delegate(CRSystem.RankData a, CRSystem.RankData b) { return b.score.CompareTo(a.score); });
		for (int i = 0; i < m_UserDataList.Count; i++)
		{
			m_UserDataList[i].rank = i + 1;
			if (m_UserDataList[i].isMe)
			{
				m_CommonData.m_MyRank = i + 1;
			}
		}
	}

	public void UpdateGotyaData(NetRecive.GlobalRankingGotyaInfo packet)
	{
		m_GotyaData.Build(packet);
	}

	public GlobalRankingCommonData GetCommonData()
	{
		return m_CommonData;
	}

	/// <summary>
	/// Null when the server has not listed this class.
	/// </summary>
	public GlobalRankingClassData GetClassData(GlobalRankingDefine.eClassType classType)
	{
		GlobalRankingClassData classData = null;
		m_ClassDataContainer.TryGetValue(classType, out classData);
		return classData;
	}

	public List<CRSystem.RankData> GetUserDataList()
	{
		return m_UserDataList;
	}

	public GlobalRankingGotyaData GetGotyaData()
	{
		return m_GotyaData;
	}

	/// <summary>
	/// Makes the next ranking popup ask the server again.
	/// </summary>
	public void ResetUpdateTime()
	{
		m_LastDBUpdateTime = DateTime.MinValue;
	}

	/// <summary>
	/// True once the data is older than the update interval, and before the first update.
	/// </summary>
	public bool isDBUpdateTime
	{
		get { return (DateTime.Now - m_LastDBUpdateTime).TotalMinutes >= DB_UPDATE_INTERVAL_MINUTES; }
	}

	public DateTime m_LastDBUpdateTime = DateTime.MinValue;

	protected GlobalRankingCommonData m_CommonData = new GlobalRankingCommonData();
	protected Dictionary<GlobalRankingDefine.eClassType, GlobalRankingClassData> m_ClassDataContainer = new Dictionary<GlobalRankingDefine.eClassType, GlobalRankingClassData>();
	protected List<CRSystem.RankData> m_UserDataList = new List<CRSystem.RankData>();
	protected GlobalRankingGotyaData m_GotyaData = new GlobalRankingGotyaData();
}
