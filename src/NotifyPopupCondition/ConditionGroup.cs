using System.Collections.Generic;

namespace NotifyPopupCondition
{
	/// <summary>
	/// The rules of one popup. They are checked in the order they were added and the first one that
	/// fails stops the check.
	/// </summary>
	public class ConditionGroup
	{
		protected List<ConditionBase> m_ConditionList = new List<ConditionBase>();

		public void AddCondition(ConditionBase condition)
		{
			m_ConditionList.Add(condition);
		}

		public bool Check()
		{
			for (int i = 0; i < m_ConditionList.Count; ++i)
			{
				if (!m_ConditionList[i].Check())
				{
					return false;
				}
			}

			for (int i = 0; i < m_ConditionList.Count; ++i)
			{
				m_ConditionList[i].OnPass();
			}
			return true;
		}

		public T GetCondition<T>() where T : ConditionBase
		{
			for (int i = 0; i < m_ConditionList.Count; ++i)
			{
				T condition = m_ConditionList[i] as T;
				if (condition != null)
				{
					return condition;
				}
			}
			return null;
		}
	}
}
