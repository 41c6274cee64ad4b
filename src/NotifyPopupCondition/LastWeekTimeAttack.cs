using System;
using UnityEngine;

namespace NotifyPopupCondition
{
	/// <summary>
	/// Time attack is on and last week's time-attack ranking has not been shown this week (weeks
	/// start on Monday).
	/// </summary>
	public class LastWeekTimeAttack : ConditionBase
	{
		const string m_Key = "OpenedLastWeekTimeAttack";

		static string thisWeek
		{
			get
			{
				DateTime today = DateTime.Today;
				return today.AddDays(-(((int)today.DayOfWeek + 6) % 7)).ToString("yyyyMMdd");
			}
		}

		public override bool Check()
		{
			return ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.TimeAttackMode)
				&& PlayerPrefs.GetString(m_Key, string.Empty) != thisWeek;
		}

		public override void OnPass()
		{
			PlayerPrefs.SetString(m_Key, thisWeek);
		}
	}
}
