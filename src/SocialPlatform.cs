/*
 * Turns game requests into calls on a native plugin sender and routes the plugin's replies back to
 * the caller that is waiting. Each request method stores its command and response handle in shared
 * fields, then forwards the request to the sender built in StartUp. Each reply method is called
 * from the plugin receiver, runs CheckHack, and if that passes hands the result to the stored
 * handle. Only one handle is kept, so a request made before an earlier one has replied replaces
 * the earlier handle, and the earlier reply then reaches the newer caller. The single instance
 * comes from the configured factory the first time it is accessed.
 */
using UnityEngine;

public class SocialPlatform : ISocialPlatform , ISocialPlatformResponse
{
	public enum eCurrnetRequestCommand
	{
		Command_Initialize			= 0,			// 플랫폼 초기화
		Command_Register				= 1,			// 회원가입
		Command_Login					= 2,			// 로그인
		Command_Logout					= 3,			// 로그아웃
		Command_GetUserInfo			= 4,			// 내 정보 획득(닉네임, 프로필 사진)
		Command_GetAppFriends		= 5,			// 친구정보 목록 획득
		Command_GetNoneAppFriends	= 6,			// 친구정보 목록 획득
		Command_SendMessage			= 7,			// 쪽지보내기
		Command_InviteFriend			= 8,			// 친구초대하기
		Command_Unregister			= 9,			// 회원탈퇴
		Command_SendGameScore		= 10,			// 스코어 전송
		Command_ExpandType			= 11,			// 확장형 타입 처리
		
		/// <summary>
		/// Initial value of m_eCurrentRequestCommand, held until the first request method
		/// overwrites it.
		/// </summary>
		MaxCount = 12,
	}

	#region protected
	/// <summary>
	/// Handle of the most recent request. Every request method overwrites it, and DispatchResponse
	/// invokes it for whichever reply arrives next.
	/// </summary>
	protected ResponseHandle.Handle m_CurrentRequestHandle;
	
	/// <summary>
	/// Bound once in the constructor and passed to every popup that CheckHack opens, so each popup
	/// reports back to PopupResponseHandle.
	/// </summary>
	protected ResponseHandle.Handle m_PopupResponseHandle;
	
	protected int m_ExpandRequestCommandType = (int)SocialPlatformDefines.eSocialPlatformExpand.None;
	//! 현재 요청 커맨드
	protected eCurrnetRequestCommand m_eCurrentRequestCommand = eCurrnetRequestCommand.MaxCount;
	
	/// <summary>
	/// Stays null in this base class because _CreatePluginSender returns null there. Every request
	/// method tests it, so without a sender a request only records its command and handle.
	/// </summary>
	protected ISocialPlatformPluginSender m_PluginSender = null;
	#endregion



	#region public	
	public SocialPlatform()
	{
		// The method group becomes a delegate bound to this instance, and that one delegate is
		// reused for every hack popup.
		m_PopupResponseHandle = PopupResponseHandle;
	}
	
	protected static SocialPlatform ms_Instance = null;
	
	public static SocialPlatform instance
	{
		get 
		{
			// The factory is picked from Glocalization settings. StartUp runs right after creation
			// and before the instance is returned, so the sender exists before any request method
			// can run.
			if(ms_Instance == null)
			{
				ms_Instance = SocialPlatformFactory.instance.CreatePlatform();
				ms_Instance.StartUp();
			}
			
			return ms_Instance; 
		}
	}

	/// <summary>
	/// Subclasses supply the sender through _CreatePluginSender. The sender's own StartUp is called
	/// only when one was created.
	/// </summary>
	protected virtual void StartUp()
	{
		m_PluginSender = _CreatePluginSender();

		if(m_PluginSender != null)
			m_PluginSender.StartUp();
	}
	
	/// <summary>
	/// Override point. A subclass returns its platform-specific sender here.
	/// </summary>
	protected virtual ISocialPlatformPluginSender _CreatePluginSender()
	{
		return null;
	}
	
	public eCurrnetRequestCommand currentRequestCommand
	{
		get{ return m_eCurrentRequestCommand; }
		set{ m_eCurrentRequestCommand = value; }
	}
	
	public int expandRequestCommandType
	{
		get{ return m_ExpandRequestCommandType; }
		set{ m_ExpandRequestCommandType = value; }
	}
	
	//플랫폼 초기화
	public virtual void Initialize(ResponseHandle.Handle handle )
	{
		// The command and handle are set before the plugin is called, so a reply that arrives
		// through DispatchResponse finds this request's handle.
		currentRequestCommand = eCurrnetRequestCommand.Command_Initialize;
		m_CurrentRequestHandle = handle;

		if(m_PluginSender != null)
			m_PluginSender.Initialize();
	}
	
	//회원가입(기기ID 연결) 요청
	public virtual void Register(ResponseHandle.Handle handle)
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_Register;
		m_CurrentRequestHandle = handle;
	}
	
	//로그인 요청
	public virtual void Login(ResponseHandle.Handle handle)
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_Login;
		m_CurrentRequestHandle = handle;

		if(m_PluginSender != null)
			m_PluginSender.Login();
	}
	
	//로그아웃 요청
	public virtual void Logout(ResponseHandle.Handle handle)
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_Logout;
		m_CurrentRequestHandle = handle;

		if(m_PluginSender != null)
			m_PluginSender.Logout();
	}
	
	//내 정보요청(닉네임, 프로필 사진)
	public virtual void GetUserInfo(ResponseHandle.Handle handle)
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_GetUserInfo;
		m_CurrentRequestHandle = handle;

		if(m_PluginSender != null)
			m_PluginSender.GetLocalUser();
	}
	
	//앱 사용자 친구목록획득 요청
	public virtual void GetAppFriends(ResponseHandle.Handle handle)
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_GetAppFriends;
		m_CurrentRequestHandle = handle;

		if(m_PluginSender != null)
			m_PluginSender.GetAppFriendList();
	}
	
	//초대 가능한(단말기에 설치는되었으나 앱 사용하지않는) 목록획득 요청
	public virtual void GetNoneAppFriends(ResponseHandle.Handle handle)
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_GetNoneAppFriends;
		m_CurrentRequestHandle = handle;

		if(m_PluginSender != null)
			m_PluginSender.GetNoneAppFriendList();
	}
	
	//친구에게 쪽지보내기
	public virtual void SendMessage(ResponseHandle.Handle handle, SocialPlatformData.SendMessageData param)
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_SendMessage;
		m_CurrentRequestHandle = handle;

		if(m_PluginSender != null)
			m_PluginSender.SendMessage(param);
	}
	
	//친구초대
	public virtual void InviteFriend(ResponseHandle.Handle handle, SocialPlatformData.InviteFriendData param)
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_InviteFriend;
		m_CurrentRequestHandle = handle;

		if(m_PluginSender != null)
			m_PluginSender.InviteFriend(param);
	}
	
	//회원탈퇴(계종연결끊기)
	public virtual void Unregister(ResponseHandle.Handle handle)
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_Unregister;
		m_CurrentRequestHandle = handle;

		if(m_PluginSender != null)
			m_PluginSender.Unregister();
	}

	/// <summary>
	/// Without a sender this returns an empty string rather than null. GetClientID below behaves
	/// the same way.
	/// </summary>
	public virtual string GetAssessToken()
	{
		if(m_PluginSender != null)
			return m_PluginSender.GetAccessToken();
		return string.Empty;
	}

	public virtual string GetClientID()
	{
		if(m_PluginSender != null)
			return m_PluginSender.GetClientID();
		return string.Empty;
	}
	
	//스코어 보내기
	public virtual void SendGameScore(ResponseHandle.Handle handle, SocialPlatformData.SendGameScore param)
	{
		currentRequestCommand = eCurrnetRequestCommand.Command_SendGameScore;
		m_CurrentRequestHandle = handle;

		if(m_PluginSender != null)
			m_PluginSender.SendGameScore(param);
	}
	
	public virtual void Initialize_Response(ResponseResult result)
	{
		// When CheckHack returns true, the result is dropped and the caller's handle is never
		// invoked. The popup takes over instead.
		if(CheckHack()) return;
		DispatchResponse(result);
	}
	
	public virtual void Register_Response(ResponseResult result)
	{
		if(CheckHack()) return;
		DispatchResponse(result);
	}
	
	public virtual void Login_Response(ResponseResult result)
	{
		if(CheckHack()) return;
		DispatchResponse(result);
	}
	
	public virtual void Logout_Response(ResponseResult result)
	{
		if(CheckHack()) return;
		DispatchResponse(result);
	}
	
	public virtual void GetUserInfo_Response(ResponseResult result)
	{
		if(CheckHack()) return;
		DispatchResponse(result);
	}
	
	public virtual void GetAppFriends_Response(ResponseResult result)
	{
		if(CheckHack()) return;
		// The received flag is set only on success, and before dispatch, so the handler already
		// sees it as true. A failed reply leaves the flag unchanged.
		if(result.isSuccess)
		{
			SocialPlatformDataBase.instance.friendDataList.isRecivedAppFriendList = true;
		}
		
		DispatchResponse(result);
	}
	
	public virtual void GetNoneAppFriends_Response(ResponseResult result)
	{
		if(CheckHack()) return;
		if(result.isSuccess)
		{
			SocialPlatformDataBase.instance.friendDataList.isRecivedNoneAppFriendList = true;
		}
		
		DispatchResponse(result);
	}
	
	public virtual void Unregister_Response(ResponseResult result)
	{
		if(CheckHack()) return;
		DispatchResponse(result);
	}
	
	public virtual void SendMessage_Response(ResponseResult result)
	{
		if(CheckHack()) return;
		DispatchResponse(result);
	}
	
	public virtual void InviteFriend_Response(ResponseResult result)
	{
		if(CheckHack()) return;
		DispatchResponse(result);
	}
	
	public virtual void SendGameScore_Response(ResponseResult result)
	{
		if(CheckHack()) return;
		DispatchResponse(result);
	}
	#endregion
	
	#region protected
	/// <summary>
	/// A null handle drops the reply silently. The handle is not cleared after it is invoked, so a
	/// second reply for the same request reaches the same handle again.
	/// </summary>
	protected void DispatchResponse(ResponseResult result)
	{
		if(m_CurrentRequestHandle == null)
			return;
		m_CurrentRequestHandle(result);
	}
	
	/// <summary>
	/// A non-empty string from OSPlatform.instance.CheckHack() counts as detected. In that case the
	/// loading object is released, a Done-style popup is shown with that string as its text, and
	/// true tells the reply method to stop.
	/// </summary>
	protected bool CheckHack()
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log("OSPlatform.instance.CheckHack() = "+OSPlatform.instance.CheckHack());
		}
		
		if(OSPlatform.instance.CheckHack() != string.Empty)
		{
			string msg = OSPlatform.instance.CheckHack();
			Loading.ReleaseObject();
			PopUp.CreateByHandle(PopUp.eStyle.Done, m_PopupResponseHandle, "OK", string.Empty,"FindHack",msg);
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Only an "OK" popup message reboots the application. Any other message is ignored.
	/// </summary>
	void PopupResponseHandle(ResponseResult result)
	{
		PopupResultData popupResultData = result.GetResultData<PopupResultData>();
		if(popupResultData.message == "OK")
		{
			OSPlatform.instance.RebootApplication();
		}
	}
	#endregion
}
