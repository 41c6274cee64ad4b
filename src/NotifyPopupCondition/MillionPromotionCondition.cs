namespace NotifyPopupCondition
{
	/// <summary>
	/// The promotion is on and the login gave a reward type; the popup destroys itself on type 0.
	/// </summary>
	public class MillionPromotionCondition : ConditionBase
	{
		public override bool Check()
		{
			EventMillionPromotionDataBase promotion = EventDataBase.instance.eventMillionPromotionDataBase;
			return ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.Big100000000Event)
				&& promotion.isEventActive && promotion.GetRewardType() != 0;
		}
	}
}
