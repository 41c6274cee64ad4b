namespace NetRecive
{
	/// <summary>
	/// Reply to a finished time attack run: the player's credit totals and the missions cleared.
	/// </summary>
	public class TimeAttackFinish : NetReciveData
	{
		public enum eType
		{
			totalCredit,
			usedCredit,
			missions,

			Count,
		}

		public TimeAttackFinish()
		{
		}

		public long total_credit
		{
			get { return jsonData.GetLong(eType.totalCredit.ToString()); }
		}

		public long used_credit
		{
			get { return jsonData.GetLong(eType.usedCredit.ToString()); }
		}

		public int[] m_MissionLst
		{
			get { return jsonData.GetIntArray(eType.missions.ToString()); }
		}
	}
}
