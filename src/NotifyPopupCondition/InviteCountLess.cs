namespace NotifyPopupCondition
{
	/// <summary>
	/// The player has invited fewer friends than the limit.
	/// </summary>
	public class InviteCountLess : ConditionBase
	{
		protected int m_LimitCount;

		public void Init(int limitCount)
		{
			m_LimitCount = limitCount;
		}

		public override bool Check()
		{
			return CRSystem.instance.inviteFriend.Count < m_LimitCount;
		}
	}
}
