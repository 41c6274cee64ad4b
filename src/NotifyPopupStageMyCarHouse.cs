/*
 * Runs the garage's notice popups in order: first the dormant-user reward, then the gacha offer
 * for non-buyers, then an event sale that depends on how the gacha popup ended. Each gated
 * coroutine resets the shared m_PopupStateData, checks its condition group, marks it passed,
 * creates its popup with m_PopupResultHandle, and waits in PopupResultCheck. The event sale has no
 * group of its own. _IsPassConditionAndResultOK decides it from the state the gacha coroutine
 * left, so nothing may reset that state in between.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// after change car in generage
/// </summary>
public class NotifyPopupStageMyCarHouse : NotifyPopupStage
{
	PopupCondition m_PopupCondition = new PopupCondition();

	public NotifyPopupStageMyCarHouse()
	{
		m_eStageType = NotifyPopupDatabase.eStageType.MyCarHouse;

		_BuildUpdateNotifyCondition();
		_BuildNewCarCondition();
		_BuildGotyaNoneBuyUserCondition();
		_BuildDormancyRewardUserEventCondition();
	}

	static public NotifyPopupStageMyCarHouse MakeInstance()
	{
		NotifyPopupStageMyCarHouse ret = null;
		GameObject go = new GameObject("Temp Instance of " + typeof(NotifyPopupStageMyCarHouse).ToString(), typeof(NotifyPopupStageMyCarHouse));
		ret = go.GetComponent<NotifyPopupStageMyCarHouse>();
		DontDestroyOnLoad(go);
		return ret;
	}

	/// <summary>
	/// Returns true only when the last popup's condition passed and its result type is Ok. The pass
	/// check comes first, so result is never read for a popup that was not shown. For example, if
	/// the gacha group fails, this returns false at once; if the popup was shown and closed with
	/// any result other than Ok, it also returns false.
	/// </summary>
	protected bool _IsPassConditionAndResultOK()
	{
		if (! m_PopupStateData.isPassCondition)
			return false;

		if (m_PopupStateData.result.resultType != PopupResult.eResultType.Ok) 
		{
			return false;
		}

		return true;
	}

	override protected IEnumerator _Execute()
	{
		yield return StartCoroutine("PopDormancyRewardUserEvent");
		yield return StartCoroutine("PopGotyaNoneBuyUser");
		// The event sale follows only if the non-purchaser gacha popup was actually shown and
		// closed with Ok.
		if (_IsPassConditionAndResultOK())
		{
			yield return StartCoroutine("PopEventSale");
		}
	}

	IEnumerator PopupUpdateNotifyPop()
	{
		ResetPopupStateData();
		if (m_PopupCondition.m_UpdateNotifyPop.Check())
		{
			m_PopupStateData.isPassCondition = true;
			UpdateNotifyPop.Create(m_PopupResultHandle);			
			yield return StartCoroutine("PopupResultCheck");
		}
	}

	IEnumerator PopNewCar()
	{
		ResetPopupStateData();
		if (m_PopupCondition.m_NewCar.Check())
		{
			m_PopupStateData.isPassCondition = true;
			
			yield return StartCoroutine("PopupResultCheck");
		}
	}

	IEnumerator PopGotyaNoneBuyUser()
	{
		ResetPopupStateData();
		if (m_PopupCondition.m_GotyaNoneBuyUser.Check())
		{
			m_PopupStateData.isPassCondition = true;
			
			GotyaNoneBuyUser.Create(m_PopupResultHandle);			
			yield return StartCoroutine("PopupResultCheck");
		}
	}

	/// <summary>
	/// No condition is checked here. isPassCondition is set unconditionally because the gate is the
	/// Ok check in _Execute.
	/// </summary>
	IEnumerator PopEventSale()
	{
		ResetPopupStateData();
		m_PopupStateData.isPassCondition = true;
		
		EventSale.Create(m_PopupResultHandle);			
		yield return StartCoroutine("PopupResultCheck");
	}

	IEnumerator PopDormancyRewardUserEvent()
	{
		ResetPopupStateData();		
		if (m_PopupCondition.m_DormancyRewardUserEvent.Check()) 
		{
			m_PopupStateData.isPassCondition = true;			
			ComeBackUserEvent.Create(m_PopupResultHandle);			
			yield return StartCoroutine("PopupResultCheck");
		}
	}

#region CONDITIONS
	void _BuildUpdateNotifyCondition()
	{
		// Each group gets its own MyCarhouseFirstEnter instance rather than sharing one.
		NotifyPopupCondition.MyCarhouseFirstEnter mf = new NotifyPopupCondition.MyCarhouseFirstEnter();
		m_PopupCondition.m_UpdateNotifyPop.AddCondition(mf);
	}
	void _BuildNewCarCondition()
	{
		// The new-car group holds a OneDay check keyed "OpenedNewCarPop" and a separate
		// MyCarhouseFirstEnter, added in that order.
		NotifyPopupCondition.MyCarhouseFirstEnter mf = new NotifyPopupCondition.MyCarhouseFirstEnter();
		NotifyPopupCondition.OneDay od = new NotifyPopupCondition.OneDay();
		od.Init("OpenedNewCarPop");
		
		m_PopupCondition.m_NewCar.AddCondition(od);
		m_PopupCondition.m_NewCar.AddCondition(mf);
	}

	void _BuildGotyaNoneBuyUserCondition()
	{
		// The gacha group holds three conditions: a OneDay check keyed "OpenedGotyaNoneBuyUser",
		// the NoneBuyUser status, and a PlayCount set up with 2. These are the same kinds the
		// lobby uses for its non-buyer popup, but under a different key.
		NotifyPopupCondition.OneDay od = new NotifyPopupCondition.OneDay();
		od.Init("OpenedGotyaNoneBuyUser");
		
		m_PopupCondition.m_GotyaNoneBuyUser.AddCondition(od);
		
		NotifyPopupCondition.NoneBuyUser nbu = new NotifyPopupCondition.NoneBuyUser();
		
		m_PopupCondition.m_GotyaNoneBuyUser.AddCondition(nbu);
		
		NotifyPopupCondition.PlayCount pc = new NotifyPopupCondition.PlayCount();
		pc.Init(2);
		
		m_PopupCondition.m_GotyaNoneBuyUser.AddCondition(pc);
	}

	void _BuildDormancyRewardUserEventCondition()
	{
		NotifyPopupCondition.DormancyUserEnter due = new NotifyPopupCondition.DormancyUserEnter();
		// Besides this keyed condition, the group gets a PlayCount set up with 1, unlike the
		// lobby's single-condition dormant-user group.
		due.Init("OpenDormancyUserReward");

		m_PopupCondition.m_DormancyRewardUserEvent.AddCondition(due);

		NotifyPopupCondition.PlayCount pc = new NotifyPopupCondition.PlayCount();
		pc.Init(1);

		m_PopupCondition.m_DormancyRewardUserEvent.AddCondition(pc);
	}

#endregion CONDITIONS

#region CLASS
	public class PopupCondition
	{
		public NotifyPopupCondition.ConditionGroup m_UpdateNotifyPop = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_NewCar = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_GotyaNoneBuyUser = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_DormancyRewardUserEvent = new NotifyPopupCondition.ConditionGroup();
	}	//	public class PopupCondition
#endregion CLASS
}	//	public class NotifyPopupStageMyCarHouse : NotifyPopupStage
