/*
 * Runs the lobby's notice popups one after another, each gated by its own condition group that the
 * constructor builds into PopupCondition. _Execute starts each popup coroutine and waits for it
 * before the next, so its popups open one at a time and share m_PopupStateData. Each coroutine
 * resets that state, checks its group, marks the condition passed, creates the popup with
 * m_PopupResultHandle, and waits in PopupResultCheck. The in-game finish event re-arms the
 * hidden-driver condition. The last-week time-attack popup is started on demand, not from
 * _Execute.
 */
using UnityEngine;
using System.Collections;
using static CRSystem;

/// <summary>
/// after initial popup (title)
/// </summary>
public class NotifyPopupStageLobby : NotifyPopupStage
{
	PopupCondition m_PopupCondition = new PopupCondition();

	public NotifyPopupStageLobby()
	{
		m_eStageType = NotifyPopupDatabase.eStageType.Lobby;

		// The builders only fill groups; calling them in this order does not set the popup order,
		// which _Execute alone decides.
		_BuildNoneBuyUserCondition();
		_BuildBuyUserCondition();
		_BuildSendTireEventCondition();
		_BuildLastWeekRankCondition();
		_BuildDormancyRewardUserEventNotifyCondition();
		_BuildNewPresentCondition();
		_BuildGlobalRankingRewardCondition();
		_BuildDailyTrophyEventCondition();
		_BuildHiddenDriverBuyChance();
		_BuildLastWeekTimeAttackCondition();
		_BuildAttendEvent();
		_BuildUpdateNotifyCondition();
		_BuildChaChaRewardEvent();
		_BuildPushEquipmentGotya();
		_BuildMillionPromotionCondition();
	}

	static public NotifyPopupStageLobby MakeInstance()
	{
		NotifyPopupStageLobby ret = null;
		// Creating the GameObject with the component runs Awake, which subscribes to the in-game
		// finish event. DontDestroyOnLoad keeps that subscription alive across scene loads.
		GameObject go = new GameObject("Temp Instance of " + typeof(NotifyPopupStageLobby).ToString(), typeof(NotifyPopupStageLobby));
		DontDestroyOnLoad(go);
		ret = go.GetComponent<NotifyPopupStageLobby>();
		return ret;
	}

	void Awake()
	{
		GameEventSystem.instance.EventHandle_InGameCompleteFinish += OnEventInGameCompleteFinish;
	}

	void OnDestroy()
	{
		// Unsubscribing here stops the event singleton from calling back into a destroyed
		// component.
		GameEventSystem.instance.EventHandle_InGameCompleteFinish -= OnEventInGameCompleteFinish;
	}

	protected void OnEventInGameCompleteFinish()
	{
		// GetCondition looks the condition up by type, so this depends on
		// _BuildHiddenDriverBuyChance having added a HiddenDriverBuyChance. The null check makes
		// the handler do nothing otherwise.
		NotifyPopupCondition.HiddenDriverBuyChance chance = m_PopupCondition.m_HiddenDriverBuyChance.GetCondition<NotifyPopupCondition.HiddenDriverBuyChance>();
		if (chance != null)
		{
			// This sets the flag on the same instance the group holds, so the next
			// PopHiddenDriverBuyChance check sees it.
			chance.isActiveCondition = true;
		}
	}

	
	override protected IEnumerator _Execute()
	{
		// Popups appear in the order of these lines, each finishing before the next starts.
		// Reordering the lines changes what the player sees first.
		yield return StartCoroutine("PopLastWeekRank");
		// PopAttendEvent is started from its enumerator, so the compiler checks its name. The
		// string-named coroutines must match their method names exactly, or they fail only at run
		// time.
		yield return StartCoroutine(PopAttendEvent());
		yield return StartCoroutine("PopDormancyRewardUserEventNotify");
		// SCN-7475, ios는 혜택이 없기 때문에 출력하지 않음
		if( !(OSPlatform.instance is OSPlatform_IOS) )
		{
			// On iOS these three popups are skipped entirely, and their condition groups are never
			// checked there.
			yield return StartCoroutine("PopSendTireEvent");
			yield return StartCoroutine("PopBuyUserRebuy");
			yield return StartCoroutine("PopNoneBuyUser");
		}
		yield return StartCoroutine("PopNewPresent");
		yield return StartCoroutine("PopDailyTrophyEvent");
		yield return StartCoroutine("PopGlobalRankingRewardComplete");
		yield return StartCoroutine("PopHiddenDriverBuyChance");

		// These three run last, after the hidden-driver chance.
		yield return StartCoroutine("ChaChaRewardEvent");
		yield return StartCoroutine("PushEquipmentGotya");
		
		yield return StartCoroutine("MillionPromotionEvent");
	}

	IEnumerator ChaChaRewardEvent() {
		// ResetPopupStateData comes first in every popup coroutine because they all write the one
		// shared m_PopupStateData.
		ResetPopupStateData();
		if (m_PopupCondition.m_ChaChaRewardEvent.Check())
		{
			// isPassCondition records that this popup was really shown. When the group fails, the
			// coroutine ends at once and the flag stays as the reset left it.
			m_PopupStateData.isPassCondition = true;
			
			ChaChaAwardsResultPop.Create(m_PopupResultHandle);
									
			// Waiting here keeps _Execute from moving to the next popup until PopupResultCheck
			// returns.
			yield return StartCoroutine("PopupResultCheck");	
		}
	}

	IEnumerator PushEquipmentGotya() {
		ResetPopupStateData();
		if (m_PopupCondition.m_PushEquipmentGotya.Check())
		{
			m_PopupStateData.isPassCondition = true;
			
			PushEquipmentGotyaPop.Create(m_PopupResultHandle);
												
			yield return StartCoroutine("PopupResultCheck");	
		}
	}

	IEnumerator MillionPromotionEvent()
	{
		ResetPopupStateData();
		if (m_PopupCondition.m_MillionPromotionCondition.Check())
		{
			m_PopupStateData.isPassCondition = true;

			MillionPromotionPopUP.Create(m_PopupResultHandle);
												
			yield return StartCoroutine("PopupResultCheck");	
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

	IEnumerator PopLastWeekRank()
	{
		ResetPopupStateData();
		if (m_PopupCondition.m_LastWeekRank.Check())
		{
			m_PopupStateData.isPassCondition = true;
			
			LastWeekRankBG.Create(m_PopupResultHandle);			
			yield return StartCoroutine("PopupResultCheck");
		}
	}

	IEnumerator PopGlobalRankingRewardComplete()
	{
		ResetPopupStateData();
		if (m_PopupCondition.m_GlobalRankingReward.Check())
		{
			m_PopupStateData.isPassCondition = true;			
			UIGlobalRankingResultPopup.Create(m_PopupResultHandle);
			yield return StartCoroutine("PopupResultCheck");
		}
	}

	/// <summary>
	/// A public entry that starts the time-attack popup outside the _Execute sequence. It returns
	/// without waiting, and it writes the same m_PopupStateData as the sequence's popups.
	/// </summary>
	public void PopupLastWeekTimeAttack()
	{
		StartCoroutine(PopLastWeekTimeAttack());
	}

	IEnumerator PopLastWeekTimeAttack()
	{
		ResetPopupStateData();
		if (m_PopupCondition.m_LastWeekTimeAttack.Check())
		{
			m_PopupStateData.isPassCondition = true;
			LastWeekTimeAttackBG.Create(m_PopupResultHandle);			
			yield return StartCoroutine("PopupResultCheck");
		}
	}

	IEnumerator PopNoneBuyUser()
	{
		ResetPopupStateData();
		if (m_PopupCondition.m_NoneBuyUser.Check())
		{
			m_PopupStateData.isPassCondition = true;
			
			NoneBuyUser.Create(m_PopupResultHandle);			
			yield return StartCoroutine("PopupResultCheck");
		}
	}

	IEnumerator PopBuyUserRebuy()
	{
		ResetPopupStateData();
		if (m_PopupCondition.m_BuyUser.Check())
		{
			m_PopupStateData.isPassCondition = true;
			
			BuyUserRebuy.Create(m_PopupResultHandle);
			
			yield return StartCoroutine("PopupResultCheck");	
		}
	}

	IEnumerator PopDormancyRewardUserEventNotify()
	{
		ResetPopupStateData();
		
		if (m_PopupCondition.m_DormancyRewardUserEventNotify.Check()) 
		{
			m_PopupStateData.isPassCondition = true;			

			ComeBackUserEventNotify.Create(m_PopupResultHandle);			
			
			yield return StartCoroutine("PopupResultCheck");
		}
	}

	IEnumerator PopSendTireEvent()
	{
		ResetPopupStateData();
		if (m_PopupCondition.m_SendTireEvent.Check())
		{
			m_PopupStateData.isPassCondition = true;
			SendTireEvent.Create(m_PopupResultHandle);			
			yield return StartCoroutine("PopupResultCheck");
		}
	}

	IEnumerator PopNewPresent()
	{
		ResetPopupStateData();
		if (m_PopupCondition.m_NewPresent.Check())
		{
			m_PopupStateData.isPassCondition = true;

			RecvGiftNotify.Create(m_PopupResultHandle);
			
			yield return StartCoroutine("PopupResultCheck");
		}
	}

	/// <summary>
	/// This is the callback named by string in PopDailyTrophyEvent. That popup is not given
	/// m_PopupResultHandle, so this method fills m_PopupStateData itself: it marks the state
	/// received and stores a new Done result.
	/// </summary>
	void OnResultCheckDailyTrophEvent() {
		m_PopupStateData.isRecive = true;
		m_PopupStateData.result = new PopupResult();
		m_PopupStateData.result.resultType = PopupResult.eResultType.Done;
	}

	IEnumerator PopDailyTrophyEvent()
	{
		ResetPopupStateData();
		if (m_PopupCondition.m_DailyTrophyEvent.Check())
		{
			m_PopupStateData.isPassCondition = true;
			
			// PopUp calls back by method name on this gameObject, so renaming
			// OnResultCheckDailyTrophEvent means changing this string too.
			PopUp.Create(PopUp.eStyle.Done, gameObject, "OnResultCheckDailyTrophEvent", string.Empty, "TakeTrophy");
			
			yield return StartCoroutine("PopupResultCheck");
		}
	}

	IEnumerator PopHiddenDriverBuyChance()
	{
		ResetPopupStateData();
		if (m_PopupCondition.m_HiddenDriverBuyChance.Check())
		{
			m_PopupStateData.isPassCondition = true;
			
			HiddenCharacterPop.Create(m_PopupResultHandle);
									
			yield return StartCoroutine("PopupResultCheck");	
		}
	}

	IEnumerator PopAttendEvent()
	{
		ResetPopupStateData();
		if (m_PopupCondition.m_AttendEvent.Check())
		{
			m_PopupStateData.isPassCondition = true;
			AttendEventPop.CreateAttendEventPop(m_PopupResultHandle, true);			
			yield return StartCoroutine("PopupResultCheck");	
		}
	}

#region CONDITIONS
	/// <summary>
	/// A group holding just a LastWeekRank condition; most of the lobby groups below are likewise
	/// single-condition.
	/// </summary>
	void _BuildLastWeekRankCondition()
	{
		NotifyPopupCondition.LastWeekRank lwr = new NotifyPopupCondition.LastWeekRank();

		m_PopupCondition.m_LastWeekRank.AddCondition(lwr);
	}

	void _BuildLastWeekTimeAttackCondition()
	{
		NotifyPopupCondition.LastWeekTimeAttack lwta = new NotifyPopupCondition.LastWeekTimeAttack();

		m_PopupCondition.m_LastWeekTimeAttack.AddCondition(lwta);
	}

	/// <summary>
	/// The non-buyer group holds three conditions: the NoneBuyUser status, a OneDay check keyed
	/// "OpenedNoneBuyUserBuyPop", and a PlayCount set up with 2.
	/// </summary>
	void _BuildNoneBuyUserCondition()
	{
		NotifyPopupCondition.NoneBuyUser nbu = new NotifyPopupCondition.NoneBuyUser();
		NotifyPopupCondition.OneDay od = new NotifyPopupCondition.OneDay();
		od.Init("OpenedNoneBuyUserBuyPop");
		NotifyPopupCondition.PlayCount pc = new NotifyPopupCondition.PlayCount();
		pc.Init(2);

		m_PopupCondition.m_NoneBuyUser.AddCondition(nbu);
		m_PopupCondition.m_NoneBuyUser.AddCondition(od);
		m_PopupCondition.m_NoneBuyUser.AddCondition(pc);
	}

	/// <summary>
	/// This builder matches the non-buyer group for buyers but uses its own OneDay key,
	/// "OpenedBuyUserRebuyPop", so the two popups are recorded under separate keys.
	/// </summary>
	void _BuildBuyUserCondition()
	{
		NotifyPopupCondition.BuyUser bu = new NotifyPopupCondition.BuyUser();
		NotifyPopupCondition.OneDay od = new NotifyPopupCondition.OneDay();
		od.Init("OpenedBuyUserRebuyPop");
		NotifyPopupCondition.PlayCount pc = new NotifyPopupCondition.PlayCount();
		pc.Init(2);

		m_PopupCondition.m_BuyUser.AddCondition(bu);
		m_PopupCondition.m_BuyUser.AddCondition(od);
		m_PopupCondition.m_BuyUser.AddCondition(pc);
	}

	void _BuildSendTireEventCondition()
	{
		NotifyPopupCondition.LobbyFirstEnter lfe = new NotifyPopupCondition.LobbyFirstEnter();

		m_PopupCondition.m_SendTireEvent.AddCondition(lfe);
	}

	/// <summary>
	/// The key "OpenDormancyUserRewardNotify" differs from the "OpenDormancyUserReward" key the
	/// garage stage uses for its dormant-user popup.
	/// </summary>
	void _BuildDormancyRewardUserEventNotifyCondition()
	{
		NotifyPopupCondition.DormancyUserEnter due = new NotifyPopupCondition.DormancyUserEnter();
		due.Init("OpenDormancyUserRewardNotify");

		m_PopupCondition.m_DormancyRewardUserEventNotify.AddCondition(due);
	}

	void _BuildNewPresentCondition()
	{
		NotifyPopupCondition.NewPresent np = new NotifyPopupCondition.NewPresent();
		
		m_PopupCondition.m_NewPresent.AddCondition(np);
	}

	void _BuildGlobalRankingRewardCondition()
	{
		NotifyPopupCondition.GlobalRankingRewardComplete grr = new NotifyPopupCondition.GlobalRankingRewardComplete();

		m_PopupCondition.m_GlobalRankingReward.AddCondition(grr);
	}

	void _BuildDailyTrophyEventCondition()
	{
		NotifyPopupCondition.DailyTrophyEvent dte = new NotifyPopupCondition.DailyTrophyEvent();

		m_PopupCondition.m_DailyTrophyEvent.AddCondition(dte);
	}	

	/// <summary>
	/// The group pairs the hidden-driver chance, set up with 20, 1 and 35, with a car-class
	/// condition for class R. OnEventInGameCompleteFinish finds the chance by type, so it must stay
	/// in this group.
	/// </summary>
	void _BuildHiddenDriverBuyChance()
	{
		NotifyPopupCondition.HiddenDriverBuyChance hdbc = new NotifyPopupCondition.HiddenDriverBuyChance();
		NotifyPopupCondition.CarClassCondition cc = new NotifyPopupCondition.CarClassCondition();
		hdbc.Init(20, 1, 35);
		cc.init(eCarClassType.R);

		m_PopupCondition.m_HiddenDriverBuyChance.AddCondition(hdbc);
		m_PopupCondition.m_HiddenDriverBuyChance.AddCondition(cc);
	}

	void _BuildAttendEvent()
	{
		NotifyPopupCondition.AttendEvent attendEvent = new NotifyPopupCondition.AttendEvent();
		m_PopupCondition.m_AttendEvent.AddCondition(attendEvent);
	}

	void _BuildChaChaRewardEvent()
	{
		NotifyPopupCondition.ChaChaRewardResult chachaEvent = new NotifyPopupCondition.ChaChaRewardResult();
		m_PopupCondition.m_ChaChaRewardEvent.AddCondition(chachaEvent);
	}

	void _BuildPushEquipmentGotya()
	{
		NotifyPopupCondition.PushEquipmentGotya pushEquipmentGotya = new NotifyPopupCondition.PushEquipmentGotya();
		m_PopupCondition.m_PushEquipmentGotya.AddCondition(pushEquipmentGotya);
	}

	void _BuildMillionPromotionCondition()
	{
		NotifyPopupCondition.MillionPromotionCondition millionPromotionCondition = new NotifyPopupCondition.MillionPromotionCondition();
		m_PopupCondition.m_MillionPromotionCondition.AddCondition(millionPromotionCondition);
	}

	/// <summary>
	/// This group gets its own LobbyFirstEnter instance, separate from the send-tire group's, so
	/// the two groups hold no condition object in common.
	/// </summary>
	void _BuildUpdateNotifyCondition()
	{
		NotifyPopupCondition.LobbyFirstEnter fe = new NotifyPopupCondition.LobbyFirstEnter();
		m_PopupCondition.m_UpdateNotifyPop.AddCondition(fe);
	}
#endregion CONDITIONS

#region CLASS
	/// <summary>
	/// Holds one ConditionGroup per popup. Each group is created along with the stage so the
	/// constructor's builders can add to it, and each field is read by the Pop coroutine of the
	/// matching name.
	/// </summary>
	public class PopupCondition
	{
		public NotifyPopupCondition.ConditionGroup m_HiddenDriverBuyChance = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_LastWeekRank = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_NoneBuyUser = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_BuyUser = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_SendTireEvent = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_DormancyRewardUserEventNotify = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_NewPresent = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_DailyTrophyEvent = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_GlobalRankingReward = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_LastWeekTimeAttack = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_AttendEvent = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_UpdateNotifyPop = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_ChaChaRewardEvent = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_PushEquipmentGotya = new NotifyPopupCondition.ConditionGroup();
		public NotifyPopupCondition.ConditionGroup m_MillionPromotionCondition = new NotifyPopupCondition.ConditionGroup();
	}	//	public class PopupCondition
#endregion CLASS
}	//	public class NotifyPopupStageLobby : NotifyPopupStage
