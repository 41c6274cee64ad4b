namespace NotifyPopupCondition
{
	/// <summary>
	/// One rule of a ConditionGroup. Check answers whether the popup may show now; OnPass runs only
	/// when every rule of the group passed, so a rule records "shown" there and not in Check.
	/// </summary>
	public abstract class ConditionBase
	{
		public abstract bool Check();

		public virtual void OnPass()
		{
		}
	}
}
