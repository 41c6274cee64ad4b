/*
 * Fetches the lobby's server data at startup as one chain of coroutines. PrepareLobbyScene runs
 * Edit_StartReciveServerData once. That method logs in if needed, then runs a fixed series of
 * GameServer_ steps. Each step sends one request, shows a loading indicator while waiting and
 * stores the reply in a shared data singleton. The steps share one ResponseResult: most set it to
 * success or failure, and each later step runs only while it still reads success. Some steps run
 * only when ContentsEnableController enables their content type.
 */
using UnityEngine;
using System.Collections;
using System;

public class Startup_Lobby : MonoBehaviour
{
	void Awake()
	{		
	}

	// Use this for initialization
	public IEnumerator PrepareLobbyScene()
	{
		// The body always reaches break, so it runs once, and the coroutine ends only after the
		// whole data chain has finished.
		while( true )
		{						
			if( Glocalization.instance.spec.isDebugLog )
				Debug.Log( "Start Prepare LobbyScene " );

			yield return StartCoroutine( Edit_StartReciveServerData() );

			if( Glocalization.instance.spec.isDebugLog )
				Debug.Log( "Complete Prepare LobbyScene " );
			
			break;
		}
	}

	private IEnumerator Edit_StartReciveServerData()
	{
		// Shared by every step: a failing step marks it failed, and every later step guarded by
		// isSuccess is then skipped.
		ResponseResult stepResult = new ResponseResult();
		
		//-----------------------------------------------------------
		// 1. GameServer Login
		//-----------------------------------------------------------
		if( HTTP.instance.isLogin == false )
		{
			// The login outcome is not written to stepResult, so a failed login does not stop the
			// steps below.
			yield return StartCoroutine( GameServerLoginProcess() );
		}			
		
		// 변경사항이 생겨 GameServer_GetUserInfo() 을 호출하기전 CRSystem Data Initialize
		CRSystem.instance.InitDriver();

		// Set to success because GameServer_GetUserInfo never writes it. GameServer_UpdateUserInfo
		// runs next with no isSuccess guard and writes it on every path, so from there on the
		// chain stops at the first failing step.
		stepResult.InitSuccess(null);

		//-----------------------------------------------------------
		// 2. GameServer GetUserInfo
		//-----------------------------------------------------------
		yield return StartCoroutine( GameServer_GetUserInfo(stepResult ) );

		//-----------------------------------------------------------
		// 3. GameServer UpdateUserInfo
		//-----------------------------------------------------------
		yield return StartCoroutine( GameServer_UpdateUserInfo(stepResult ) );

		//-----------------------------------------------------------
		// 4. GameServer ServerEventControl
		//-----------------------------------------------------------	
		if( stepResult.isSuccess == true )
			yield return StartCoroutine( GameServer_ServerEventControl(stepResult ) );

		//-----------------------------------------------------------
		// 5. GameServer SkillList
		//-----------------------------------------------------------	
		if( stepResult.isSuccess == true )
			yield return StartCoroutine( GameServer_SkillList(stepResult ) );

		//-----------------------------------------------------------
		// n. GameServer MessageList - Loading 2단계에 옮겨옴 14/5/29
		//-----------------------------------------------------------
		if( stepResult.isSuccess == true )
			yield return StartCoroutine( GameServer_MessageList( stepResult ) );

		//-----------------------------------------------------------
		// 5. GameServer CarList
		//-----------------------------------------------------------	
		if( stepResult.isSuccess == true )
			yield return StartCoroutine( GameServer_CarList( stepResult ) );

		//-----------------------------------------------------------
		// 6. GameServer GetCharacterList
		//-----------------------------------------------------------		
		if( stepResult.isSuccess == true )
			yield return StartCoroutine( GameServer_GetCharacterList( stepResult ) );

		//-----------------------------------------------------------
		// 7. GameServer GetItemList
		//-----------------------------------------------------------		
		if( stepResult.isSuccess == true )
			yield return StartCoroutine( GameServer_GetItemList( stepResult ) );
		
		//-----------------------------------------------------------
		// 9. GameServer GetInvitationList
		//-----------------------------------------------------------		
		if( stepResult.isSuccess == true )
			yield return StartCoroutine( GameServer_GetInvitationList( stepResult ) );

		//-----------------------------------------------------------
		// 10. GameServer GetCarGrandPrixInfo
		//-----------------------------------------------------------		
		if( ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.GrandPrix ) == true )
		{
			// When a content type is disabled its step is skipped and stepResult keeps its value,
			// so later steps still run.
			if( stepResult.isSuccess == true )
				yield return StartCoroutine( GameServer_GetGrandPrixInfo( stepResult ) );			
		}

		//-----------------------------------------------------------
		// 11. GameServer GetTradeTrophyList
		//-----------------------------------------------------------		
		if( ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.TradeCar ) == true )
		{
			// Trade values are fetched only while TradeCar content is enabled and no earlier step
			// has failed.
			if( stepResult.isSuccess == true )
				yield return StartCoroutine( GameServer_GetTradeTrophyList( stepResult ) );			
		}

		//-----------------------------------------------------------
		// 12. GameServer DummyUserList
		//-----------------------------------------------------------		
		if( ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.DummyUserList ) == true )
		{
			// Dummy users are fetched only while DummyUserList content is enabled and the chain
			// has not failed.
			if( stepResult.isSuccess == true )
				yield return StartCoroutine( GameServer_DummyUserList( stepResult ) );			
		}

		//-----------------------------------------------------------
		// 13. GameServer Leaguelist
		//-----------------------------------------------------------		
		
		if( stepResult.isSuccess == true )
			yield return StartCoroutine( GameServer_GetRankList( stepResult ) );			

		//-----------------------------------------------------------
		// 14. GameServer GlobalRankingInfo 
		//-----------------------------------------------------------		
		
		if( stepResult.isSuccess == true )
			yield return StartCoroutine( GameServer_GlobalRankingInfo( stepResult ) );			
		//-----------------------------------------------------------
		//15. GameServer AttendEvent
		//-----------------------------------------------------------		
		
		if( ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.loginAttendEvent) == true )
		{
			// Attendance data is requested only while loginAttendEvent content is enabled and the
			// chain is still successful.
			if( stepResult.isSuccess == true )
				yield return StartCoroutine( GameServer_AttendEvent( stepResult ) );			
		}
		//-----------------------------------------------------------
		// 16. GameServer GetTimeAttackData
		//-----------------------------------------------------------		
		if( ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.TimeAttackMode)  == true )
		{
			// Time attack rankings come from the server only when that mode is enabled and no
			// earlier step failed.
			if( stepResult.isSuccess == true )
				yield return StartCoroutine( GameServer_TimeAttackRankingInfo( stepResult ) );
		}
		else
		{
			// With time attack disabled this runs whatever stepResult holds, so the ranking
			// database is set up through CreateEditorMode even after an earlier failure.
			TimeAttackRankingDataBase.instance.CreateEditorMode();
		}
	}

	/// <summary>
	/// Initializes the social platform and reads its stored user data. It then sends a login query
	/// built from the game server user ID, access token, client ID and channel code. Only on
	/// success does it set HTTP.instance.isLogin and store the login packet. On failure it changes
	/// nothing and shows no popup.
	/// </summary>
	private IEnumerator GameServerLoginProcess()
	{
		//-----------------------------------------------------------
		// GameServer DBSync
		//-----------------------------------------------------------
		NetQuery.Login loginQuery = new NetQuery.Login();

		// None of these results are checked here; userData is read from SocialPlatformDataBase
		// right after them.
		SocialPlatform.instance.Initialize(null);
		SocialPlatform.instance.GetUserInfo(null);
		SocialPlatform.instance.GetAppFriends(null);
		SocialPlatform.instance.GetNoneAppFriends(null);

		SocialPlatformData.SocialPlatformUserData userData = SocialPlatformDataBase.instance.userData;		
		loginQuery.Build( userData.gameServerUserID, SocialPlatform.instance.GetAssessToken(), SocialPlatform.instance.GetClientID(), Glocalization.instance.server.channeldCode, true );

		NetDispatcherResult loginResult = new NetDispatcherResult();

		Loading.Create( "GameServerLoginProcess" );
		// The loading indicator covers only the dispatch and is released whatever the outcome. The
		// third DispatchSync argument is false here but true in every other dispatch step of this
		// file.
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( loginQuery, loginResult, false ) );
		Loading.ReleaseObject();
		

		if( loginResult.isSuccess == true )
		{
			HTTP.instance.isLogin = true;
			NetRecive.Login loginPacket = loginResult.GetReciveData<NetRecive.Login>();
			
			// Data must be loaded before CRSystem.SetLoginInfo, which reads it, for example the
			// schedule times.
			loginPacket.SetLoginInfo();		//// 데이터를 적재해놓고 
			CRSystem.instance.SetLoginInfo( loginPacket );	// 데이터 처리를 한다. 특히 GotyScheduleTime 등..		

			// An empty presentTypeCD skips the update, and any other value is passed on with 0 as
			// the first argument. A null value compares unequal to the empty string, so it is
			// passed on as well.
			if( string.Compare( loginPacket.presentTypeCD, string.Empty ) != 0 )
				EventDataBase.instance.UpdatPushEquipmentGotyaData( 0, loginPacket.presentTypeCD );
		}
	}

	/// <summary>
	/// Sends the Packet_BillingRavenRemainTransaction query, built with its own name, and sets
	/// stepResult from the outcome. On failure the popup is created before stepResult is marked
	/// failed.
	/// </summary>
	private IEnumerator GameServer_RavenRemainTransaction( ResponseResult stepResult )
	{
		Loading.Create( "GameServerRavenRemainTransaction" );
		NetQuery.Packet_BillingRavenRemainTransaction query = new NetQuery.Packet_BillingRavenRemainTransaction();
		query.Build( "GameServerRavenRemainTransaction" );
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, netResult, true ) );
		Loading.ReleaseObject();
		if( netResult.isSuccess == true )
		{
			if( Glocalization.instance.spec.isDebugLog )
				Debug.Log( "GameServer_RavenRemainTransaction() Success" );

			stepResult.InitSuccess(null);
		}
		else
		{
			if( Glocalization.instance.spec.isDebugLog )
				Debug.Log( "GameServer_RavenRemainTransaction() Fail" );

			RebootApplication();
			stepResult.InitFail(string.Empty, null);
		}
	}

	/// <summary>
	/// Stores the user info and sends a login log with gold, tires and trophies. It leaves
	/// stepResult untouched in both outcomes.
	/// </summary>
	private IEnumerator GameServer_GetUserInfo( ResponseResult stepResult )
	{
		NetQuery.UserInfo userInfo = new NetQuery.UserInfo();
		userInfo.Build();
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();

		Loading.Create( "GameServerRecvUserInfo" );
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( userInfo, dispatcherResult, true ) );
		Loading.ReleaseObject();

		if( dispatcherResult.isSuccess == true )
		{
			NetRecive.UserInfo recivePacket = dispatcherResult.GetReciveData<NetRecive.UserInfo>();
			CRSystem.instance.SetUserInfo( recivePacket, true );
			// The login log reads PlayerDataBase after SetUserInfo has run, and it is sent only
			// when the user info request succeeded.
			Generic_HTTP_Log.LogIn( PlayerDataBase.instance.goldAmount, PlayerDataBase.instance.tireCount, PlayerDataBase.instance.trophyCount );
		}
		else
		{
			// The popup is shown, but stepResult stays as it was set before the call, so the chain
			// continues.
			RebootApplication();
		}
	}
	
	/// <summary>
	/// Sends the player's nickname and profile image to the server only when they differ from the
	/// social platform's. The while(true) block runs once so that break can end each case early.
	/// Every path sets stepResult. It is success when GlobalRanking is disabled or nothing changed,
	/// and otherwise it takes the command's result.
	/// </summary>
	private IEnumerator GameServer_UpdateUserInfo( ResponseResult stepResult )
	{
		while( true )
		{		
			if( ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.GlobalRanking ) == false  )
			{
				stepResult.InitSuccess(null);
				break;
			}

			SocialPlatformData.SocialPlatformUserData socialUserData = SocialPlatformDataBase.instance.userData;
			// Both the nickname and the profile image URL must match to skip the update; a change
			// in either one sends the command.
			if( PlayerDataBase.instance.nickname.Equals( socialUserData.nickName ) && PlayerDataBase.instance.profileImageUrl.Equals( socialUserData.profileImageUrl ) )
			{
				stepResult.InitSuccess(null);
				break;
			}

			Loading.Create( "GameServerUpdateUserInfo" );
			ODUpdateUserInfoCommand updateUserInfoCommand = OANetCommand.MakeInstance<ODUpdateUserInfoCommand>();
			updateUserInfoCommand.Init();
			
			yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( updateUserInfoCommand) );
			// The response is taken before DestroyInstance on the next lines, since the command
			// object is destroyed there.
			ResponseResult commandResult = updateUserInfoCommand.responseResult;

			updateUserInfoCommand.DestroyInstance();
			Loading.ReleaseObject();

			if( commandResult.isSuccess == true )
			{
				stepResult.InitSuccess(null);
			}
			else
			{
				stepResult.InitFail(string.Empty, null);
				RebootApplication();
			}
			break;
		}
	}


	/// <summary>
	/// Fetches Grand Prix info through the command dispatcher. On success the reply is read back
	/// from HTTP_Recv under the key HTTP_GrandPrixInfo, not from the command. Like the other
	/// command steps, it keeps the response before destroying the command.
	/// </summary>
	private IEnumerator GameServer_GetGrandPrixInfo(ResponseResult stepResult )
	{            
		Loading.Create( "GameServerGetGrandPrixInfo" );
		ODGrandPrixInfoCommand command = OANetCommand.MakeInstance<ODGrandPrixInfoCommand>();
		command.Init();
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( command ) );
		ResponseResult commandResult = command.responseResult;

		command.DestroyInstance();
		Loading.ReleaseObject();

		if( commandResult.isSuccess == true )
		{
			stepResult.InitSuccess(null);
			HTTP_GrandPrixInfo grandPrixInfo = (HTTP_GrandPrixInfo)HTTP_Recv.instance.GetRecvData( "HTTP_GrandPrixInfo" );
            // 상태 004 이면 '이벤트 끝'이므로 'isEventActive false'
            if (grandPrixInfo.status == "004")
            {
                EventDataBase.instance.grandPrixDataBase.isEventActive = false;
            }
            else
            {
                // Any other status string, including an empty one, marks the Grand Prix event
                // active.
                EventDataBase.instance.grandPrixDataBase.isEventActive = true;
            }
		}
		else
		{
			stepResult.InitFail(string.Empty, null);
			RebootApplication();
		}
	}
    
	/// <summary>
	/// Fetches the driver list and hands it to CRSystem.UpdateDriverData. The reply is looked up in
	/// HTTP_Recv by its type name after the command succeeds.
	/// </summary>
	private IEnumerator GameServer_GetCharacterList(ResponseResult stepResult )
	{
		Loading.Create( "GameServerGetCharacterList" );
		ODCharacterListCommand command = OANetCommand.MakeInstance<ODCharacterListCommand>();
		command.Init();
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( command ) );
		ResponseResult commandResult = command.responseResult;

		command.DestroyInstance();
		Loading.ReleaseObject();

		if( commandResult.isSuccess == true )
		{
			stepResult.InitSuccess(null);
			HTTP_GetCharacterList unitList = (HTTP_GetCharacterList)HTTP_Recv.instance.GetRecvData( "HTTP_GetCharacterList" );
			CRSystem.instance.UpdateDriverData( unitList );
		}
		else
		{
			stepResult.InitFail(string.Empty, null);
			RebootApplication();
		}
	}

	// 아이템 정보
	private IEnumerator GameServer_GetItemList( ResponseResult stepResult )
	{
		// Item data follows the same command pattern and is passed to CRSystem.UpdateItemData.
		Loading.Create( "GameServerGetItemList" );
		ODGetItemListCommand command = OANetCommand.MakeInstance<ODGetItemListCommand>();
		command.Init();
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( command ) );
		ResponseResult commandResult = command.responseResult;

		command.DestroyInstance();
		Loading.ReleaseObject();

		if( commandResult.isSuccess == true )
		{
			stepResult.InitSuccess(null);
            HTTP_GetItemList itemList = (HTTP_GetItemList)HTTP_Recv.instance.GetRecvData("HTTP_GetItemList");
			CRSystem.instance.UpdateItemData( itemList );
		}
		else
		{
			stepResult.InitFail(string.Empty, null);
			RebootApplication();
		}
	}

	/// <summary>
	/// Fetches the car list into the CarInfoManager instance; the skill step runs earlier in the
	/// chain and also feeds CarInfoManager.
	/// </summary>
	private IEnumerator GameServer_CarList(ResponseResult stepResult )
	{
		Loading.Create( "GameServerCarList" );
		ODCarListCommand command = OANetCommand.MakeInstance<ODCarListCommand>();
		command.Init();
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( command ) );
		ResponseResult commandResult = command.responseResult;

		command.DestroyInstance();
		Loading.ReleaseObject();

		if( commandResult.isSuccess == true )
		{
			stepResult.InitSuccess(null);
			HTTP_GetCarList carList = (HTTP_GetCarList)HTTP_Recv.instance.GetRecvData( "HTTP_GetCarList" );
			CarInfoManager.instance.UpdateServerData( carList );
		}
		else
		{
			stepResult.InitFail(string.Empty, null);
			RebootApplication();
		}
	}

	//GetRankList
	private IEnumerator GameServer_GetRankList(ResponseResult stepResult )
	{
		Loading.Create( "GameServerGetRankList" );
		ODGetRankListCommand command = OANetCommand.MakeInstance<ODGetRankListCommand>();
		command.Init();
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( command ) );
		ResponseResult commandResult = command.responseResult;

		command.DestroyInstance();
		Loading.ReleaseObject();

		if( commandResult.isSuccess == true )
		{
			stepResult.InitSuccess(null);
            // No reply data is read in this step; SetRankData takes no arguments and runs only
            // after the command succeeds.
            CRSystem.instance.SetRankData();
		}
		else
		{
			stepResult.InitFail(string.Empty, null);
			RebootApplication();
		}
	}

	//Message Packet
	public IEnumerator GameServer_MessageList( ResponseResult stepResult )
	{
        // Unlike the other steps this one is public, so it can be started with a caller's own
        // ResponseResult.
        Loading.Create( "GameServerMessageList" );
        NetQuery.MessageList query = new NetQuery.MessageList();
        query.Build();
        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, netResult, true ) );
        Loading.ReleaseObject();
        if( netResult.isSuccess == true )
        {
			stepResult.InitSuccess(null);
            NetRecive.MessageList packet = netResult.GetReciveData<NetRecive.MessageList>();
            ServerNotifyMsgDataBase.instance.UpdateServerData( packet );
        }
		else
		{
			stepResult.InitFail(string.Empty, null);
			RebootApplication();
		}
	}

	//Skill Packet
	private IEnumerator GameServer_SkillList( ResponseResult stepResult )
	{
        Loading.Create( "GameServerSkillList" );
        NetQuery.CarSkillList query = new NetQuery.CarSkillList();
        query.Build();
        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, netResult, true ) );
        Loading.ReleaseObject();
        if( netResult.isSuccess == true )
        {
			stepResult.InitSuccess(null);
            NetRecive.CarSkillList packet = netResult.GetReciveData<NetRecive.CarSkillList>();
            // The skill packet goes to the static CarInfoManager.UpdateServerData, while the car
            // list step calls the instance.
            CarInfoManager.UpdateServerData( packet);
        }
		else
		{
			stepResult.InitFail(string.Empty, null);
			RebootApplication();
		}
	}

	/// <summary>
	/// Fetches the server event settings into EventDataBase; it is the first step guarded by
	/// isSuccess.
	/// </summary>
	private IEnumerator GameServer_ServerEventControl(ResponseResult stepResult )
	{
        Loading.Create( "GameServerServerEventControl" );
        NetQuery.ServerEventControl query = new NetQuery.ServerEventControl();
        query.Build();
        NetDispatcherResult netResult = new NetDispatcherResult();
        yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, netResult, true ) );
        Loading.ReleaseObject();
        if( netResult.isSuccess == true )
        {
			stepResult.InitSuccess(null);
            NetRecive.ServerEventControl packet = netResult.GetReciveData<NetRecive.ServerEventControl>(); 
			EventDataBase.instance.UpdateServerData( packet );
        }
		else
		{
			stepResult.InitFail(string.Empty, null );
			RebootApplication();
		}
	}

	/// <summary>
	/// Rebuilds CRSystem's invite list from the server reply.
	/// </summary>
	private IEnumerator GameServer_GetInvitationList(ResponseResult stepResult )
	{
		Loading.Create( "GameServerGetInvitationList" );
		ODInvitationListCommand command = OANetCommand.MakeInstance<ODInvitationListCommand>();
		command.Init();
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( command ) );
		ResponseResult commandResult = command.responseResult;

		command.DestroyInstance();
		Loading.ReleaseObject();

		if( commandResult.isSuccess == true )
		{
			stepResult.InitSuccess(null);
			HTTP_InviteList list = (HTTP_InviteList)HTTP_Recv.instance.GetRecvData( "HTTP_InviteList" );

			// Cleared first, so the list holds only this reply's entries. With invitationsCount 0
			// it stays empty; with 2 it gets the entries for indexes 0 and 1, in that order.
			CRSystem.instance.inviteFriend.Clear();
			for( int i=0; i<list.invitationsCount; ++i )
			{
				CRSystem.InviteData invitedata = new CRSystem.InviteData();

				invitedata.userId = list.userId( i );
				invitedata.inviteDate = list.inviteDate( i );

				CRSystem.instance.inviteFriend.Add( invitedata );
			}
		}
		else
		{
			stepResult.InitFail(string.Empty, null);
			RebootApplication();
		}
	}

	/// <summary>
	/// Fetches trade trophy values and builds TradeCarValueDB from them.
	/// </summary>
	private IEnumerator GameServer_GetTradeTrophyList(ResponseResult stepResult )
	{
		Loading.Create( "GameServerGetTradeTrophyList" );
		ODTradeTrophyListCommand command = OANetCommand.MakeInstance<ODTradeTrophyListCommand>();
		command.Init();
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( command ) );
		ResponseResult commandResult = command.responseResult;

		command.DestroyInstance();
		Loading.ReleaseObject();

		if( commandResult.isSuccess == true )
		{
			stepResult.InitSuccess(null);
			HTTP_TradeBuyValueList packet = (HTTP_TradeBuyValueList)HTTP_Recv.instance.GetRecvData( "HTTP_TradeBuyValueList" );
			TradeCarValueDB.instance.Create( packet );
		}
		else
		{
			stepResult.InitFail(string.Empty, null);
			RebootApplication();
		}
	}

	/// <summary>
	/// Shows a Done popup with a fixed failure message and no target object; nothing else happens
	/// here, and the calling step returns normally.
	/// </summary>
	void RebootApplication()
	{
		PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "StartUpLobby GameServerData ReciveFail!!");
	}

	/// <summary>
	/// Fetches global ranking info and passes it to GlobalRankingDataBase.UpdateClassData.
	/// </summary>
	private IEnumerator GameServer_GlobalRankingInfo(ResponseResult stepResult )
	{
		Loading.Create( "GameServerGlobalRankingInfo" );
		NetQuery.GlobalRankingInfo query = new NetQuery.GlobalRankingInfo();
		query.Build();
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, netResult,true ) );
		Loading.ReleaseObject();
        if(netResult.isSuccess == true )
        {
			stepResult.InitSuccess(null);
            NetRecive.GlobalRankingInfo packet = netResult.GetReciveData<NetRecive.GlobalRankingInfo>();
            GlobalRankingDataBase.instance.UpdateClassData( packet );
        }
		else
		{
			stepResult.InitFail(string.Empty, null);
			RebootApplication();
		}
	}

	/// <summary>
	/// Fetches time attack rankings and stores them through
	/// TimeAttackRankingDataBase.UpdateGroupData.
	/// </summary>
	private IEnumerator GameServer_TimeAttackRankingInfo(ResponseResult stepResult )
	{
		Loading.Create( "GameServerTimeAttackRankingInfo" );
		NetQuery.TimeAttackRankingList query = new NetQuery.TimeAttackRankingList();
		query.Build();
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, netResult, true ) );
		Loading.ReleaseObject();
		if( netResult.isSuccess == true )
		{
			stepResult.InitSuccess(null);
			NetRecive.TimeAttackRankingList packet = netResult.GetReciveData<NetRecive.TimeAttackRankingList>();
			TimeAttackRankingDataBase.instance.UpdateGroupData( packet );
		}
		else
		{
			stepResult.InitFail(string.Empty, null);
			RebootApplication();
		}
	}

	/// <summary>
	/// Fetches the dummy user list and builds EventDataBase's dummy user data from it.
	/// </summary>
	private IEnumerator GameServer_DummyUserList(ResponseResult stepResult )
	{
		Loading.Create( "GameServerDummyUserList" );
		NetQuery.DummyUserList query = new NetQuery.DummyUserList();
		query.Build();
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, netResult, true ) );
		Loading.ReleaseObject();
		if( netResult.isSuccess == true )
		{
			stepResult.InitSuccess(null);
			NetRecive.DummyUserList packet = netResult.GetReciveData<NetRecive.DummyUserList>();
			EventDataBase.instance.eventDummyUserDataBase.Build( packet );
		}
		else
		{
			stepResult.InitFail(string.Empty, null);
			RebootApplication();
		}
	}
    
    /// <summary>
    /// Fetches attendance info into AttendDataBase; its loading key is ResourceLoading rather than
    /// a name of its own.
    /// </summary>
    private IEnumerator GameServer_AttendEvent(ResponseResult stepResult)
    {
        // 로딩 팝업 - 기본로딩 Startup_ResourceLoading
        Loading.Create("ResourceLoading");

        NetQuery.AttendListInfo query = new NetQuery.AttendListInfo();
        query.Build();
         
        // 서버와 통신
        NetDispatcherResult netResult = new NetDispatcherResult();        
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, netResult, true ) );

        Loading.ReleaseObject();
		if( netResult.isSuccess == true )
		{
			stepResult.InitSuccess(null);
			NetRecive.AttendListInfo packet = netResult.GetReciveData<NetRecive.AttendListInfo>();
			AttendDataBase.instance.Build(packet);
		}
		else
		{
			stepResult.InitFail(string.Empty, null);
			RebootApplication();
		}
    }
}
