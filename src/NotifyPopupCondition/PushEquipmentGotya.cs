namespace NotifyPopupCondition
{
	/// <summary>
	/// An equipment reward is waiting; the popup clears the data when it closes.
	/// </summary>
	public class PushEquipmentGotya : ConditionBase
	{
		public override bool Check()
		{
			return ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.PushEquipGotya);
		}
	}
}
