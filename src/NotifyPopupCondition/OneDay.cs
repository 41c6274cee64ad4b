using System;
using UnityEngine;

namespace NotifyPopupCondition
{
	/// <summary>
	/// At most once a calendar day: the key keeps the date the popup last showed.
	/// </summary>
	public class OneDay : ConditionBase
	{
		protected string m_Key;

		public void Init(string key)
		{
			m_Key = key;
		}

		protected static string today
		{
			get { return DateTime.Now.ToString("yyyyMMdd"); }
		}

		public override bool Check()
		{
			return PlayerPrefs.GetString(m_Key, string.Empty) != today;
		}

		public override void OnPass()
		{
			PlayerPrefs.SetString(m_Key, today);
		}
	}
}
