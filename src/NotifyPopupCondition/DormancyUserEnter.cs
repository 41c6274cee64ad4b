namespace NotifyPopupCondition
{
	/// <summary>
	/// A returning (dormant) player whose reward the server announces, once a day under the key.
	/// </summary>
	public class DormancyUserEnter : OneDay
	{
		public override bool Check()
		{
			return CRSystem.instance.isShowDormancyReward && base.Check();
		}
	}
}
