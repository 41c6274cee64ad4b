/*
 * Shows a driver-page notice popup, gated by one condition group whose only condition is a OneDay
 * check keyed "OpenRandomDriverDesc". The constructor fills the group. PopRandomDriverDesc checks
 * the group, creates RandomDriverDescPop with the stage's shared result handle, and waits in
 * PopupResultCheck. _Execute itself starts no popup.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// driver page
/// </summary>
public class NotifyPopupStageDriverPage : NotifyPopupStage
{
	PopupCondition m_PopupCondition = new PopupCondition();

	public NotifyPopupStageDriverPage()
	{
		m_eStageType = NotifyPopupDatabase.eStageType.Driver;
		// Field initializers run before the constructor body, so m_PopupCondition already exists
		// when the builder adds to it.
		_BuildExItemDescCondition();
	}

	static public NotifyPopupStageDriverPage MakeInstance()
	{
		NotifyPopupStageDriverPage ret = null;
		GameObject go = new GameObject("Temp Instance of " + typeof(NotifyPopupStageDriverPage).ToString(), typeof(NotifyPopupStageDriverPage));
		DontDestroyOnLoad(go);
		ret = go.GetComponent<NotifyPopupStageDriverPage>();
		return ret;
	}

	override protected IEnumerator _Execute() {
		return null;
	}


	IEnumerator PopRandomDriverDesc()
	{
		// Clearing the shared popup state first keeps an earlier popup's result from being read as
		// this one's.
		ResetPopupStateData();
		if (m_PopupCondition.m_RandomDriverDescPop.Check())
		{
			m_PopupStateData.isPassCondition = true;
			RandomDriverDescPop.Create(m_PopupResultHandle);

			// The coroutine is started by name, so the inherited PopupResultCheck must keep
			// exactly that name.
			yield return StartCoroutine("PopupResultCheck");
		}
	}
	#region CONDITIONS
	void _BuildExItemDescCondition()
	{
		NotifyPopupCondition.OneDay oneDay = new NotifyPopupCondition.OneDay();
		oneDay.Init("OpenRandomDriverDesc");

		m_PopupCondition.m_RandomDriverDescPop.AddCondition(oneDay);
	}
	#endregion CONDITIONS

	#region CLASS
	public class PopupCondition
	{
		public NotifyPopupCondition.ConditionGroup m_RandomDriverDescPop = new NotifyPopupCondition.ConditionGroup();

	}	//	public class PopupCondition
	#endregion CLASS
}	//	public class NotifyPopupStageDriverPage : NotifyPopupStage
