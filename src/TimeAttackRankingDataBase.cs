using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This week's time attack ranking among friends, and the grade table that rates a run's time.
/// A lower time is better; a time of 0 means no record.
/// </summary>
public class TimeAttackRankingDataBase
{
	/// <summary>
	/// One grade of the time table: a run at or under the time earns the grade and its prize.
	/// </summary>
	protected class GradeData
	{
		public string m_Grade;
		public int m_Time;
		public int m_Prize;
	}

	private static TimeAttackRankingDataBase ms_Instance = null;

	public static TimeAttackRankingDataBase instance
	{
		get
		{
			if (ms_Instance == null)
			{
				ms_Instance = new TimeAttackRankingDataBase();
			}

			return ms_Instance;
		}
	}

	/// <summary>
	/// Replaces the list with the server's rows and sorts it. Rows without a user id are skipped.
	/// </summary>
	public void UpdateGroupData(NetRecive.TimeAttackRankingList packet)
	{
		m_UserList.Clear();

		int count = packet.rankingUsers == null ? 0 : packet.rankingUsers.Length;
		for (int i = 0; i < count; i++)
		{
			TimeAttackRankingUserData userData = new TimeAttackRankingUserData();
			if (userData.Init(packet.GetUserId(i), packet.GetNickname(i), packet.GetRecord(i), packet.GetCarInfo(i)))
			{
				m_UserList.Add(userData);
			}
		}

		SortRank();
	}

	/// <summary>
	/// With time attack off there is no server ranking; the list holds the player alone, with no
	/// record.
	/// </summary>
	public void CreateEditorMode()
	{
		m_UserList.Clear();

		SocialPlatformData.SocialPlatformUserData myData = SocialPlatformDataBase.instance.userData;

		TimeAttackRankingUserData userData = new TimeAttackRankingUserData();
		if (userData.Init(myData.gameServerUserID, myData.nickName, 0, string.Empty))
		{
			m_UserList.Add(userData);
		}

		SortRank();
	}

	/// <summary>
	/// Sorts the given list, or this week's list when none is given: recorded times fastest
	/// first, then the rows with no record. Ranks are the positions from 1.
	/// </summary>
	public void SortRank(List<TimeAttackRankingUserData> userList = null)
	{
		if (userList == null)
		{
			userList = m_UserList;
		}

		userList.Sort(delegate(TimeAttackRankingUserData a, TimeAttackRankingUserData b)
		{
			int aTime = a.m_rankData.score;
			int bTime = b.m_rankData.score;
			if (aTime == bTime) return 0;
			if (aTime == 0) return 1;
			if (bTime == 0) return -1;
			return aTime.CompareTo(bTime);
		});

		for (int i = 0; i < userList.Count; i++)
		{
			userList[i].m_rankData.rank = i + 1;
		}
	}

	public List<TimeAttackRankingUserData> GetUserList()
	{
		return m_UserList;
	}

	/// <summary>
	/// The player's own row, or null when the list does not hold it.
	/// </summary>
	public CRSystem.RankData GetMyRank()
	{
		foreach (TimeAttackRankingUserData userData in m_UserList)
		{
			if (userData.m_rankData.isMe)
			{
				return userData.m_rankData;
			}
		}
		return null;
	}

	/// <summary>
	/// The best-ranked friend a run of this time would pass: the fastest recorded time slower than
	/// it. Null when the time passes nobody, or is 0.
	/// </summary>
	public CRSystem.RankData GetCompareRank(int time)
	{
		if (time <= 0)
		{
			return null;
		}

		CRSystem.RankData compareRank = null;
		foreach (TimeAttackRankingUserData userData in m_UserList)
		{
			CRSystem.RankData rankData = userData.m_rankData;
			if (rankData.isMe || rankData.score == 0 || rankData.score <= time)
			{
				continue;
			}

			if (compareRank == null || rankData.score < compareRank.score)
			{
				compareRank = rankData;
			}
		}
		return compareRank;
	}

	/// <summary>
	/// Milliseconds as minutes, seconds and hundredths, e.g. 83450 gives "01:23.45".
	/// </summary>
	public string GetTimeToString(int time)
	{
		int min = time / 60000;
		int sec = (time / 1000) % 60;
		int hundredth = (time % 1000) / 10;
		return string.Format("{0:00}:{1:00}.{2:00}", min, sec, hundredth);
	}

	/// <summary>
	/// The first grade of the table, best first, whose time the run is at or under; a grade with
	/// time 0 takes any run. No match, or no time, gives an empty grade and no prize.
	/// </summary>
	public string GetGradeToTime(int time, out int prize)
	{
		if (m_GradeList == null)
		{
			_LoadGradeTable(new JSONDataLoaderFromResource());
		}

		prize = 0;
		if (time <= 0)
		{
			return string.Empty;
		}

		foreach (GradeData grade in m_GradeList)
		{
			if (grade.m_Time <= 0 || time <= grade.m_Time)
			{
				prize = grade.m_Prize;
				return grade.m_Grade;
			}
		}
		return string.Empty;
	}

	void _LoadGradeTable(IJSONDataLoader loader)
	{
		m_GradeList = new List<GradeData>();

		JSONObject jsonObject = loader.LoadJSON("DataBase/", "TimeAttackGradeDB");
		JSONObject[] GradeArray = jsonObject.GetJSONObject("TimeAttackGradeDB").GetJSONArray("GradeList");
		for (int i = 0; i < GradeArray.Length; i++)
		{
			GradeData grade = new GradeData();
			grade.m_Grade = GradeArray[i].GetString("Grade");
			grade.m_Time = GradeArray[i].GetInt("Time");
			grade.m_Prize = GradeArray[i].GetInt("Prize");
			m_GradeList.Add(grade);
		}
	}

	protected List<TimeAttackRankingUserData> m_UserList = new List<TimeAttackRankingUserData>();
	protected List<GradeData> m_GradeList = null;
}
