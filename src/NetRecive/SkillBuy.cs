namespace NetRecive
{
	/// <summary>
	/// Reply to a skill purchase: the balance of the currency that paid for it. A balance the
	/// reply leaves out was not used.
	/// </summary>
	public class SkillBuy : NetReciveData
	{
		public enum eType
		{
			remainGoldAmt,
			remainTrophyCnt,

			Count,
		}

		public SkillBuy()
		{
		}

		public bool isUseGold
		{
			get { return _isExist(jsonData, eType.remainGoldAmt.ToString()); }
		}

		public bool isUseTrophy
		{
			get { return _isExist(jsonData, eType.remainTrophyCnt.ToString()); }
		}

		public long gold
		{
			get { return jsonData.GetLong(eType.remainGoldAmt.ToString()); }
		}

		public long trophy
		{
			get { return jsonData.GetLong(eType.remainTrophyCnt.ToString()); }
		}
	}
}
