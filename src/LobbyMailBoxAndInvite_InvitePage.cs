/*
 * A tab page for friend invites. It finds the invite list among its children when initialized,
 * fills it each time the page becomes active, and clears its rows when the page goes inactive.
 */
using UnityEngine;

public class LobbyMailBoxAndInvite_InvitePage : NNTabDialogPage
{
	private InviteScrollList inviteScrollList;

	protected PopupStd.ResultHandle m_PopupResultHandle;

	private void ResultHandle(PopupResult Result)
	{
	}

	protected override void Start()
	{
		base.Start();
		// The handle wraps ResultHandle, which does nothing.
		this.m_PopupResultHandle = new PopupStd.ResultHandle(this.ResultHandle);
	}

	public override void OnInitialize()
	{
		base.OnInitialize();
		// Later calls in OnActive and OnDeactive need this lookup to have found a list.
		this.inviteScrollList = base.GetComponentInChildren<InviteScrollList>();
	}

	public override void OnActive()
	{
		base.OnActive();
		LobbyTopBarContents.instance.pageName = Localization.instance.Get("Invite");
		NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.InviteFriend);
		this.inviteScrollList.Init();
	}

	public override void OnDeactive()
	{
		base.OnDeactive();
		this.inviteScrollList.RemoveInviteUnitList();
	}
}
