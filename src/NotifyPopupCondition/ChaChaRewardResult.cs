using UnityEngine;

namespace NotifyPopupCondition
{
	/// <summary>
	/// The awards result is on; once shown, the "AwardEventResult" pref turns it off for good.
	/// </summary>
	public class ChaChaRewardResult : ConditionBase
	{
		public override bool Check()
		{
			return ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.AwardEventResult);
		}

		public override void OnPass()
		{
			PlayerPrefs.SetInt("AwardEventResult", 1);
		}
	}
}
