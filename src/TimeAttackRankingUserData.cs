using UnityEngine;

/// <summary>
/// One row of a time attack ranking: a friend's or the player's best time, kept as rank data.
/// </summary>
public class TimeAttackRankingUserData
{
	/// <summary>
	/// record is the best time in milliseconds, 0 for none; carInfo is the car number (from 1) and
	/// class joined by '_', as "4_B". A row with no user id is refused. The rank is set when the
	/// list is sorted.
	/// </summary>
	public bool Init(string userId, string nickname, int record, string carInfo)
	{
		if (string.IsNullOrEmpty(userId))
		{
			return false;
		}

		m_rankData = new CRSystem.RankData();
		m_rankData.userId = userId;
		m_rankData.nickname = nickname;
		m_rankData.score = record;
		m_rankData.gameMode = "003";

		if (!string.IsNullOrEmpty(carInfo))
		{
			string[] split = carInfo.Split('_');
			int carNo = 0;
			if (int.TryParse(split[0], out carNo))
			{
				m_rankData.carNo = carNo - 1;
			}
			if (split.Length > 1)
			{
				m_rankData.carClass = CRSystem.GetCarClassType(split[1]);
			}
		}

		SocialPlatformData.SocialPlatformUserData myData = SocialPlatformDataBase.instance.userData;
		m_rankData.isMe = (userId == myData.gameServerUserID);
		if (m_rankData.isMe)
		{
			m_rankData.nickname = myData.nickName;
			m_rankData.imageUrl = myData.profileImageUrl;
		}

		return true;
	}

	public CRSystem.RankData m_rankData = null;
}
