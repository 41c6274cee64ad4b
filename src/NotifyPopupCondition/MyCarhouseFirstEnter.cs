namespace NotifyPopupCondition
{
	/// <summary>
	/// Only on the first garage entry of the session; NotifyPopupManager counts the entries.
	/// </summary>
	public class MyCarhouseFirstEnter : ConditionBase
	{
		public override bool Check()
		{
			return CRSystem.instance.myCarHouseEnterCount == 1;
		}
	}
}
