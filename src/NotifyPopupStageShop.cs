/*
 * Shows a shop-page notice popup, gated by one condition group whose only condition is a OneDay
 * check keyed "OpenExItemDesc". PopExItemDesc checks the group, creates ExItemDescPop with the
 * shared result handle, and waits in PopupResultCheck. _Execute itself starts no popup.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// shop page
/// </summary>
public class NotifyPopupStageShop : NotifyPopupStage
{
	PopupCondition m_PopupCondition = new PopupCondition();

	public NotifyPopupStageShop()
	{
		m_eStageType = NotifyPopupDatabase.eStageType.Shop;
		// Field initializers run before this body, so the group exists before the builder adds its
		// condition.
		_BuildExItemDescCondition();
	}

	static public NotifyPopupStageShop MakeInstance()
	{
		NotifyPopupStageShop ret = null;
		GameObject go = new GameObject("Temp Instance of " + typeof(NotifyPopupStageShop).ToString(), typeof(NotifyPopupStageShop));
		DontDestroyOnLoad(go);
		ret = go.GetComponent<NotifyPopupStageShop>();
		return ret;
	}

	override protected IEnumerator _Execute() {
		return null;
	}


	IEnumerator PopExItemDesc()
	{
		// The shared state is reset first so a previous popup's result is not taken as this one's.
		ResetPopupStateData();
		if (m_PopupCondition.m_ExItemDescPop.Check())
		{
			m_PopupStateData.isPassCondition = true;
			ExItemDescPop.Create(m_PopupResultHandle);

			yield return StartCoroutine("PopupResultCheck");
		}
	}
	#region CONDITIONS
	void _BuildExItemDescCondition()
	{
		NotifyPopupCondition.OneDay oneDay = new NotifyPopupCondition.OneDay();
		oneDay.Init("OpenExItemDesc");

		m_PopupCondition.m_ExItemDescPop.AddCondition(oneDay);
	}
	#endregion CONDITIONS

	#region CLASS
	public class PopupCondition
	{
		public NotifyPopupCondition.ConditionGroup m_ExItemDescPop = new NotifyPopupCondition.ConditionGroup();

	}	//	public class PopupCondition
	#endregion CLASS
}	//	public class NotifyPopupStageShop : NotifyPopupStage
