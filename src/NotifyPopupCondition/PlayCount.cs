namespace NotifyPopupCondition
{
	/// <summary>
	/// Passes once the player has finished the given number of races since the popup last showed.
	/// </summary>
	public class PlayCount : ConditionBase
	{
		protected int m_NeedCount;
		protected int m_PlayCount;

		public void Init(int needCount)
		{
			m_NeedCount = needCount;
			GameEventSystem.instance.EventHandle_InGameCompleteFinish += OnInGameCompleteFinish;
		}

		void OnInGameCompleteFinish()
		{
			++m_PlayCount;
		}

		public override bool Check()
		{
			return m_PlayCount >= m_NeedCount;
		}

		public override void OnPass()
		{
			m_PlayCount = 0;
		}
	}
}
