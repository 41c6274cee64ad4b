namespace NotifyPopupCondition
{
	/// <summary>
	/// A player who has bought before.
	/// </summary>
	public class BuyUser : ConditionBase
	{
		public override bool Check()
		{
			return CRSystem.instance.isPurchased;
		}
	}
}
