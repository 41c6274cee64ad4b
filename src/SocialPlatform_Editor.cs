using UnityEngine;

/// <summary>
/// Stands in for the social sign-in SDK (editor mode): no plugin is behind it and every request is
/// answered at once, so a caller that passes no handle can read SocialPlatformDataBase right after
/// the call. The local user and friends come from the settings text "SocialPlatform_Editor"
/// (Resources/SocialPlatform_Editor.json). A sign-in is remembered on the device until logout, as
/// the SDK keeps its session. With no userID in the settings there is no user: the sign-in fails.
/// </summary>
public class SocialPlatform_Editor : SocialPlatform
{
	protected const string LOGIN_PREFS_KEY = "SocialPlatform_Editor_Login";

	protected JSONObject m_LocalUser = null;

	protected override void StartUp()
	{
		base.StartUp();

		TextAsset settings = Resources.Load("SocialPlatform_Editor", typeof(TextAsset)) as TextAsset;
		m_LocalUser = new JSONObject(settings.text);
	}

	//플랫폼 초기화: 로그인 세션이 남아있으면 AreadyLogin, 없으면 직접 로그인해야 한다
	public override void Initialize(ResponseHandle.Handle handle)
	{
		base.Initialize(handle);

		SocialPlatformResponseResult.Initialize.eSuccessType successType = SocialPlatformResponseResult.Initialize.eSuccessType.SessionIsNotProper;
		if(PlayerPrefs.GetInt(LOGIN_PREFS_KEY) == 1 && _HasLocalUser())
		{
			successType = SocialPlatformResponseResult.Initialize.eSuccessType.AreadyLogin;
		}

		ResponseResult result = new ResponseResult();
		result.InitSuccess(new SocialPlatformResponseResult.Initialize(successType));
		Initialize_Response(result);
	}

	public override void Login(ResponseHandle.Handle handle)
	{
		base.Login(handle);

		// No user ID in the settings: the sign-in fails.
		if(!_HasLocalUser())
		{
			ResponseResult result = new ResponseResult();
			result.InitFail();
			Login_Response(result);
			return;
		}
		PlayerPrefs.SetInt(LOGIN_PREFS_KEY, 1);
		Login_Response(_MakeSuccess());
	}

	public override void Logout(ResponseHandle.Handle handle)
	{
		base.Logout(handle);

		PlayerPrefs.DeleteKey(LOGIN_PREFS_KEY);
		Logout_Response(_MakeSuccess());
	}

	public override void Unregister(ResponseHandle.Handle handle)
	{
		base.Unregister(handle);

		PlayerPrefs.DeleteKey(LOGIN_PREFS_KEY);
		Unregister_Response(_MakeSuccess());
	}

	//내 정보: 게임서버 로그인 ID도 플랫폼 사용자 ID를 쓴다
	public override void GetUserInfo(ResponseHandle.Handle handle)
	{
		base.GetUserInfo(handle);

		SocialPlatformData.SocialPlatformUserData userData = SocialPlatformDataBase.instance.userData;
		userData.Reset();
		userData.userID = m_LocalUser.GetString("userID");
		userData.gameServerUserID = userData.userID;
		userData.nickName = m_LocalUser.GetString("nickName");
		userData.profileImageUrl = m_LocalUser.GetString("profileImageUrl");

		GetUserInfo_Response(_MakeSuccess());
	}

	//앱 친구 목록: 친구 목록을 새로 채운다
	public override void GetAppFriends(ResponseHandle.Handle handle)
	{
		base.GetAppFriends(handle);

		SocialPlatformData.SocialPlatformFriendDataList friendList = SocialPlatformDataBase.instance.friendDataList;
		friendList.Reset();
		foreach(JSONObject json in m_LocalUser.GetJSONArray("appFriends"))
		{
			SocialPlatformData.SocialPlatformFriendData friendData = new SocialPlatformData.SocialPlatformFriendData();
			_ReadFriend(json, friendData);
			friendList.AddFriendData(true, friendData);
		}

		GetAppFriends_Response(_MakeSuccess());
	}

	//초대 가능한 친구 목록: 앱 친구 목록 뒤에 더한다
	public override void GetNoneAppFriends(ResponseHandle.Handle handle)
	{
		base.GetNoneAppFriends(handle);

		SocialPlatformData.SocialPlatformFriendDataList friendList = SocialPlatformDataBase.instance.friendDataList;
		foreach(JSONObject json in m_LocalUser.GetJSONArray("noneAppFriends"))
		{
			SocialPlatformData.SocialPlatformNoneAppFriendData friendData = new SocialPlatformData.SocialPlatformNoneAppFriendData();
			_ReadFriend(json, friendData);
			friendList.AddFriendData(false, friendData);
		}

		GetNoneAppFriends_Response(_MakeSuccess());
	}

	public override void SendMessage(ResponseHandle.Handle handle, SocialPlatformData.SendMessageData param)
	{
		base.SendMessage(handle, param);

		SendMessage_Response(_MakeSuccess());
	}

	public override void InviteFriend(ResponseHandle.Handle handle, SocialPlatformData.InviteFriendData param)
	{
		base.InviteFriend(handle, param);

		InviteFriend_Response(_MakeSuccess());
	}

	//로그인 세션은 로컬 사용자 ID 그대로다
	public override string GetAssessToken()
	{
		return m_LocalUser.GetString("userID");
	}

	public override string GetClientID()
	{
		return m_LocalUser.GetString("userID");
	}

	protected void _ReadFriend(JSONObject json, SocialPlatformData.SocialPlatformFriendData friendData)
	{
		friendData.userID = json.GetString("userID");
		friendData.gameServerUserID = friendData.userID;
		friendData.nickName = json.GetString("nickName");
		friendData.profileImageUrl = json.GetString("profileImageUrl");
		friendData.isSupportedDevice = true;
		friendData.isMessageBlocked = false;
	}

	protected bool _HasLocalUser()
	{
		return !string.IsNullOrEmpty(m_LocalUser.GetString("userID"));
	}

	protected ResponseResult _MakeSuccess()
	{
		ResponseResult result = new ResponseResult();
		result.InitSuccess();
		return result;
	}
}
