/*
 * Lobby tab dialog that opens tab 1 once when CRSystem.viewInviteEvent is set, and tab 0
 * otherwise.
 */
using UnityEngine;

public class LobbyMailBoxAndInvitePage : NNTabDialog
{
	protected LobbyMain m_MainMenu;
	public LobbyMain mainMenu
	{
		get{return m_MainMenu;}
	}
	public LobbyGameReadyButton	readyButton;
	
	override public void OnInitialize()
	{
		base.OnInitialize();
		m_MainMenu = parents as LobbyMain;
		
		m_IsRememberPrevTabIndexOnReActive = true;
	}
	
	override public void OnActive()
	{
		base.OnActive();

		readyButton.CheckToolBoxItem();
		
		// 친구페이지에서 넘어왔을 땐 인게임 초대 메일 오픈
		if( CRSystem.instance.viewInviteEvent )
		{
			// Cleared before switching so the next activation opens tab 0.
			CRSystem.instance.viewInviteEvent = false;
			_ChangeActiveTab( 1, true );
		}
		else
		{
			_ChangeActiveTab( 0, true );
		}
		
		Loading.ReleaseObject();
	}

	override public void OnDeactive()
	{
		base.OnDeactive();
	}
}
