namespace NotifyPopupCondition
{
	/// <summary>
	/// The login started a new ranking week, so last week's ranking and reward are due once.
	/// </summary>
	public class LastWeekRank : ConditionBase
	{
		public override bool Check()
		{
			return CRSystem.instance.newWeek;
		}

		public override void OnPass()
		{
			CRSystem.instance.newWeek = false;
		}
	}
}
