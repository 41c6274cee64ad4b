namespace NotifyPopupCondition
{
	/// <summary>
	/// A player who has never bought.
	/// </summary>
	public class NoneBuyUser : ConditionBase
	{
		public override bool Check()
		{
			return !CRSystem.instance.isPurchased;
		}
	}
}
