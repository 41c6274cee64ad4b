namespace NotifyPopupCondition
{
	/// <summary>
	/// Global ranking is on and last season's reward is not yet claimed; the result popup sets the
	/// claimed flag after the server confirms.
	/// </summary>
	public class GlobalRankingRewardComplete : ConditionBase
	{
		public override bool Check()
		{
			return ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.GlobalRanking)
				&& !PlayerDataBase.instance.isRewardCompleteFlag;
		}
	}
}
