namespace NotifyPopupCondition
{
	/// <summary>
	/// The login gave the daily trophy; it is told once.
	/// </summary>
	public class DailyTrophyEvent : ConditionBase
	{
		public override bool Check()
		{
			return CRSystem.instance.isTakeTrophy;
		}

		public override void OnPass()
		{
			CRSystem.instance.isTakeTrophy = false;
		}
	}
}
