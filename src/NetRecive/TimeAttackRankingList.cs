namespace NetRecive
{
	/// <summary>
	/// Time attack ranking: one entry per user with the user id, nickname, record and car.
	/// rankingUsers is null when the server sends no list.
	/// </summary>
	public class TimeAttackRankingList : NetReciveData
	{
		public enum eType
		{
			rankingUsers,
			userId,
			nickName,
			record,
			carInfo,

			Count,
		}

		public TimeAttackRankingList()
		{
		}

		public JSONObject[] rankingUsers
		{
			get { return jsonData.GetJSONArray(eType.rankingUsers.ToString()); }
		}

		public string GetUserId(int index)
		{
			return rankingUsers[index].GetString(eType.userId.ToString());
		}

		public string GetNickname(int index)
		{
			return rankingUsers[index].GetString(eType.nickName.ToString());
		}

		public int GetRecord(int index)
		{
			return rankingUsers[index].GetInt(eType.record.ToString());
		}

		public string GetCarInfo(int index)
		{
			return rankingUsers[index].GetString(eType.carInfo.ToString());
		}
	}
}
