/*
 * Shows the friend-invite event popup when three things hold: the FriendInviteEvent content is
 * enabled, CommonRandomMission has initialized, and the single condition passes, an
 * InviteCountLess set up with 30. _Execute applies the first two checks. PopInviteFriendEvent
 * checks the group, creates InviteEventPopup with the shared result handle, and waits in
 * PopupResultCheck, so _Execute finishes only after the popup does.
 */
using UnityEngine;
using System.Collections;
using static CRSystem;

/// <summary>
/// 프렌드 초청 페이지
/// </summary>
public class NotifyPopupStageInviteFriend : NotifyPopupStage
{
	PopupCondition m_PopupCondition = new PopupCondition();

	public NotifyPopupStageInviteFriend()
	{
		m_eStageType = NotifyPopupDatabase.eStageType.InviteFriend;
		_BuildInviteCondition();
	}

	static public NotifyPopupStageInviteFriend MakeInstance()
	{
		NotifyPopupStageInviteFriend ret = null;
		GameObject go = new GameObject("Temp Instance of " + typeof(NotifyPopupStageInviteFriend).ToString(), typeof(NotifyPopupStageInviteFriend));
		DontDestroyOnLoad(go);
		ret = go.GetComponent<NotifyPopupStageInviteFriend>();
		return ret;
	}

	override protected IEnumerator _Execute() 
	{
		// The checks short-circuit left to right, so isInit is only read when the content type is
		// enabled. If either check fails, the stage ends without touching popup state.
		if(ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.FriendInviteEvent) && CommonRandomMission.isInit)
			yield return StartCoroutine("PopInviteFriendEvent");
	}

	IEnumerator PopInviteFriendEvent()
	{
		// Every popup coroutine resets the shared state first so the previous popup's flag and
		// result are not mistaken for this one's.
		ResetPopupStateData();
		if (m_PopupCondition.m_InviteFriendEvent.Check())
		{
			m_PopupStateData.isPassCondition = true;
			// The popup reports back through m_PopupResultHandle, which PopupResultCheck then
			// waits on.
			InviteEventPopup.Create(m_PopupResultHandle);
			
			yield return StartCoroutine("PopupResultCheck");
		}
	}


#region CONDITIONS
	void _BuildInviteCondition()
	{
		NotifyPopupCondition.InviteCountLess Invite = new NotifyPopupCondition.InviteCountLess();
		Invite.Init(30);
		m_PopupCondition.m_InviteFriendEvent.AddCondition(Invite);
	}
#endregion CONDITIONS

#region CLASS
	public class PopupCondition
	{
		public NotifyPopupCondition.ConditionGroup m_InviteFriendEvent = new NotifyPopupCondition.ConditionGroup();
	}	//	public class PopupCondition
#endregion CLASS
}	//	public class NotifyPopupStageInviteFriend : NotifyPopupStage
