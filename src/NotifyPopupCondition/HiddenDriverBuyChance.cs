namespace NotifyPopupCondition
{
	/// <summary>
	/// A chance armed by each finished race and used up by the next check: a roll between the low
	/// and high numbers passes when it comes out at or under the chance number.
	/// </summary>
	public class HiddenDriverBuyChance : ConditionBase
	{
		protected int m_Chance;
		protected int m_RollMin;
		protected int m_RollMax;
		protected bool m_IsActiveCondition;

		public bool isActiveCondition
		{
			get { return m_IsActiveCondition; }
			set { m_IsActiveCondition = value; }
		}

		public void Init(int chance, int rollMin, int rollMax)
		{
			m_Chance = chance;
			m_RollMin = rollMin;
			m_RollMax = rollMax;
		}

		public override bool Check()
		{
			if (!m_IsActiveCondition)
			{
				return false;
			}
			m_IsActiveCondition = false;

			return CustomRandom.Range(m_RollMin, m_RollMax + 1) <= m_Chance;
		}
	}
}
