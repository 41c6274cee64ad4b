using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Login attendance: the reward of each day from the server's list, and the day and result the
/// login reply gives.
/// </summary>
public class AttendDataBase
{
	/// <summary>
	/// The reward of one attendance day.
	/// </summary>
	public class AttendData
	{
		public int value;		// 출석 일차
		public int RewardType;	// 보상 아이템 코드
		public int RewardCnt;	// 보상 수량
	}

	private static AttendDataBase ms_Instance = null;

	public static AttendDataBase instance
	{
		get
		{
			if (ms_Instance == null)
			{
				ms_Instance = new AttendDataBase();
			}

			return ms_Instance;
		}
	}

	/// <summary>
	/// Replaces the reward list with the server's, in the order it is sent.
	/// </summary>
	public void Build(NetRecive.AttendListInfo packet)
	{
		m_AttendDataList.Clear();

		JSONObject[] attendList = packet.listAttendList;
		if (attendList == null)
		{
			return;
		}

		for (int i = 0; i < attendList.Length; i++)
		{
			AttendData data = new AttendData();
			data.value = packet.GetAttend_ivalue(i);
			data.RewardType = packet.GetAttend_reward_type(i);
			data.RewardCnt = packet.GetAttend_reward_cnt(i);
			m_AttendDataList.Add(data);
		}
	}

	public List<AttendData> m_AttendDataList = new List<AttendData>();

	/// <summary>
	/// Today's attendance day, 0 before the first visit.
	/// </summary>
	public int m_AttendDay = 0;

	/// <summary>
	/// The login's attendance result: 1 while today's reward is still to be shown, 2 once shown.
	/// </summary>
	public int m_AttendResultCode = 0;
}
