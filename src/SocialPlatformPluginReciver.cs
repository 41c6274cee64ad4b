/*
 * Receives string callbacks named after plugin events, wraps each one in a ResponseResult, and
 * passes it to the matching reply method on SocialPlatform.instance. Each handler logs its
 * argument only when isDebugLog is on. Success handlers mostly call InitSuccess with no data, and
 * failure handlers mostly pass the argument to InitFail as the message. In this base class, the
 * success handlers for user info, app friends and non-app friends only log and send no reply. A
 * subclass must override them, or those callers' handles are never invoked. The single instance
 * comes from the configured factory's CreatePluginReciver.
 */
using UnityEngine; 
 
public class SocialPlatformPluginReciver :  PluginReciver  
{ 
	#region static
	protected static SocialPlatformPluginReciver ms_Instance = null;
	
	public static SocialPlatformPluginReciver instance
	{
		get 
		{
			// The base factory's CreatePluginReciver returns null, so with that factory this stays
			// null and creation is retried on every access.
			if(ms_Instance == null)
			{
				ms_Instance = SocialPlatformFactory.instance.CreatePluginReciver();
			}
			
			return ms_Instance; 
		}
	}
	
	/// <summary>
	/// Builds a receiver of type T through NNUtil.MakeGameObject under one fixed name, so every
	/// subclass instance carries that same object name.
	/// </summary>
	public static T MakeInstance<T>() where T : SocialPlatformPluginReciver
	{
		return NNUtil.MakeGameObject<T>("SocialPlatform_PluginReciver",true);
	}
	#endregion

	#region public	
	//이미 로그인 되어있을경우 호출
	public virtual void AreadyLogin(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"AreadyLogin :"+arg);
		}

		// Both Initialize success paths build the same kind of result and differ only in success
		// type. The Initialize caller reads that type to tell AreadyLogin apart from DoLogin.
		ResponseResult responseResult = new ResponseResult();
		SocialPlatformResponseResult.Initialize initialResult = new SocialPlatformResponseResult.Initialize(SocialPlatformResponseResult.Initialize.eSuccessType.AreadyLogin);
		
		responseResult.InitSuccess(initialResult);

		SocialPlatform.instance.Initialize_Response(responseResult);
	}
	
	//DoLogin 호출
	public virtual void DoLogin(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"DoLogin :"+arg);
		}

		ResponseResult responseResult = new ResponseResult();
		SocialPlatformResponseResult.Initialize initialResult = new SocialPlatformResponseResult.Initialize(SocialPlatformResponseResult.Initialize.eSuccessType.DoLogin);
		
		responseResult.InitSuccess(initialResult);

		SocialPlatform.instance.Initialize_Response(responseResult);
	}
	
	public virtual void FailedInitialize(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"FailedInitialize :"+arg);
		}

		ResponseResult responseResult = new ResponseResult();
		// The plugin's argument becomes the failure message that the Initialize handle receives.
		responseResult.InitFail(arg);

		SocialPlatform.instance.Initialize_Response(responseResult);
	}
	
	//회원가입 성공
	public virtual void SucceedRegister(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"SucceedRegister :"+arg);
		}

		ResponseResult responseResult = new ResponseResult();
		// The argument is only logged. The Register handle gets a success with no attached data.
		responseResult.InitSuccess();

		SocialPlatform.instance.Register_Response(responseResult);
	}
	
	//회원가입 실패
	public virtual void FailedRegister(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"FailedRegister :"+arg);
		}
		
		ResponseResult responseResult = new ResponseResult();
		responseResult.InitFail(arg);

		SocialPlatform.instance.Register_Response(responseResult);
	}
	
	//로그인 성공
	public virtual void SucceedLogin(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"SucceedLogin :"+arg);
		}

		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess();

		SocialPlatform.instance.Login_Response(responseResult);
	}
	
	//로그인 실패
	public virtual void FailedLogin(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"FailedLogin :"+arg);
		}

		ResponseResult responseResult = new ResponseResult();
		// Unlike most failure handlers, this one passes an empty message, so the plugin's argument
		// appears only in the debug log.
		responseResult.InitFail(string.Empty);

		SocialPlatform.instance.Login_Response(responseResult);
	}

	//내 정보 획득 성공
	public virtual void SucceedGetUserInfo(string arg)
	{
		// Logs only, with no reply, so the GetUserInfo handle is not invoked unless a subclass
		// overrides this method.
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"SucceedGetUserInfo :"+arg);
		}
	}
	
	//내 정보 획득 실패
	public virtual void FailedGetUserInfo(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"FailedGetUserInfo :"+arg);
		}
		
		ResponseResult responseResult = new ResponseResult();
		responseResult.InitFail(arg);
		
		SocialPlatform.instance.GetUserInfo_Response(responseResult);
	}
	
	//앱 사용자 친구목록획득 성공
	public virtual void SuccessAppFriendList(string arg)
	{
		// Logs only. The GetAppFriends handle is invoked only through an override or the failure
		// path.
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"SuccessAppFriendList :"+arg);
		}
	}
	
	//앱 사용자 친구목록획득 실패
	public virtual void FailAppFriendList(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"FailAppFriendList :"+arg);
		}

		ResponseResult responseResult = new ResponseResult();
		// Empty failure message here as well. GetAppFriends_Response leaves isRecivedAppFriendList
		// unchanged on failure.
		responseResult.InitFail(string.Empty);

		SocialPlatform.instance.GetAppFriends_Response(responseResult);
	}
	
	//초대 가능한(단말기에 설치는되었으나 앱 사용하지않는) 목록획득 성공
	public virtual void SuccessNoneAppFriendList(string arg)
	{
		// Logs only. An override must parse the list and call GetNoneAppFriends_Response.
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"SuccessNoneAppFriendList :"+arg);
		}
	}
	
	//초대 가능한(단말기에 설치는되었으나 앱 사용하지않는) 목록획득 실패
	public virtual void FailNoneAppFriendList(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"FailNoneAppFriendList :"+arg);
		}

		ResponseResult responseResult = new ResponseResult();
		// Unlike FailAppFriendList, this one forwards the plugin's argument as the failure
		// message.
		responseResult.InitFail(arg);

		SocialPlatform.instance.GetNoneAppFriends_Response(responseResult);
	}
	
	//로그아웃 성공
	public virtual void SucceedLogout(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"SucceedLogout :"+arg);
		}

		ResponseResult responseResult = new ResponseResult();
		// Logout, Unregister, SendMessage and InviteFriend all follow the same pattern: success
		// carries no data and failure carries the argument.
		responseResult.InitSuccess();

		SocialPlatform.instance.Logout_Response(responseResult);
	}
	
	//로그아웃 실패
	public virtual void FailedLogout(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"FailedLogout :"+arg);
		}

		ResponseResult responseResult = new ResponseResult();
		responseResult.InitFail(arg);

		SocialPlatform.instance.Logout_Response(responseResult);
	}
	
	//계정연결끊기 성공
	public virtual void SuccessUnregister(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"SuccessUnregister :"+arg);
		}

		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess();

		SocialPlatform.instance.Unregister_Response(responseResult);
	}
	
	//계정연결끊기 실패
	public virtual void FailUnregister(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"FailUnregister :"+arg);
		}

		ResponseResult responseResult = new ResponseResult();
		responseResult.InitFail(arg);

		SocialPlatform.instance.Unregister_Response(responseResult);
	}
	
	//쪽지전송 성공
	public virtual void SuccessSendMessage(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"SuccessSendMessage :"+arg);
		}

		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess();

		SocialPlatform.instance.SendMessage_Response(responseResult);
	}
	
	//쪽지전송 실패
	public virtual void FailSendMessage(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"FailSendMessage :"+arg);
		}

		ResponseResult responseResult = new ResponseResult();
		responseResult.InitFail(arg);

		SocialPlatform.instance.SendMessage_Response(responseResult);
	}
	
	//초대 성공
	public virtual void SuccessInviteFriend(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"SuccessInviteFriend :"+arg);
		}

		ResponseResult responseResult = new ResponseResult();
		responseResult.InitSuccess();

		SocialPlatform.instance.InviteFriend_Response(responseResult);
	}
	
	//초대 실패
	public virtual void FailInviteFriend(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"FailInviteFriend :"+arg);
		}

		ResponseResult responseResult = new ResponseResult();
		responseResult.InitFail(arg);

		SocialPlatform.instance.InviteFriend_Response(responseResult);
	}
	#endregion
}
