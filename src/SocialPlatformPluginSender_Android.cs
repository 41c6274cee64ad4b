using UnityEngine;

public class SocialPlatformPluginSender_Android : ISocialPlatformPluginSender
{
	protected AndroidJavaObject m_JavaObject;
	
	#region public
	public virtual void StartUp()
	{
#if UNITY_ANDROID
		m_JavaObject = JavaPluginMainActivity.instance.GetStaticObject("socialPlatform");
#endif
	}
	
	//플랫폼 초기화
	public virtual void Initialize()
	{
#if UNITY_ANDROID
		m_JavaObject.Call("Initialize");
#endif
	}
	
	//회원가입(기기ID 연결) 요청
	public virtual void Register()
	{
#if UNITY_ANDROID
		m_JavaObject.Call("Register");
#endif
	}
	
	//로그인 요청
	public virtual void Login()
	{
#if UNITY_ANDROID
		m_JavaObject.Call("Login");
#endif
	}
	
	//로그아웃 요청
	public virtual void Logout()
	{
#if UNITY_ANDROID
		m_JavaObject.Call("Logout");
#endif
	}
	
	//액세스 토큰 획득 요청
	public virtual string GetAccessToken()
	{
#if UNITY_ANDROID
		return m_JavaObject.Call<string>("GetAccessToken");
#else
		return string.Empty;
#endif
	}
	
	//내 정보요청(닉네임, 프로필 사진)
	public virtual void GetLocalUser()
	{
#if UNITY_ANDROID
		m_JavaObject.Call("GetLocalUser");
#endif
	}
	
	//앱 사용자 친구목록획득 요청
	public virtual void GetAppFriendList()
	{
#if UNITY_ANDROID
		m_JavaObject.Call("GetAppFriendList");
#endif
	}
	
	//초대 가능한(단말기에 설치는되었으나 앱 사용하지않는) 목록획득 요청
	public virtual void GetNoneAppFriendList()
	{
#if UNITY_ANDROID
		m_JavaObject.Call("GetNoneAppFriendList");
#endif
	}

	//친구초대
	public virtual void InviteFriend(SocialPlatformData.InviteFriendData data)
	{
	}
	
	//친구에게 쪽지보내기
	public virtual void SendMessage(SocialPlatformData.SendMessageData data)
	{
	}
	
	// ClientID 획득(단말기ID+OpenID)
	public virtual string GetClientID()
	{
#if UNITY_ANDROID
		return m_JavaObject.Call<string>("GetClientID");
#else
		return string.Empty;
#endif
	}

	//계종연결끊기 (단말기ID 연결 끊기)
	public virtual void Unregister()
	{
#if UNITY_ANDROID
		m_JavaObject.Call("Unregister");
#endif
	}
	
	//스코어 보내기
	public virtual void SendGameScore(SocialPlatformData.SendGameScore data)
	{
#if UNITY_ANDROID
		m_JavaObject.Call("SendGameScore",data.gameScore);
#endif
	}
	#endregion
}
