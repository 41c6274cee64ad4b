public class SocialPlatformFactory
{
	#region static
	protected static SocialPlatformFactory ms_Instance = null;
	
	public static SocialPlatformFactory instance
	{
		get
		{
			if(ms_Instance == null)
			{
				SocialPlatformFactory sp = null;
				
				SocialPlatformDefines.eSocialPlatform e = Glocalization.instance.socialPlatform;
				SocialPlatformDefines.eSocialPlatformExpand expand = Glocalization.instance.socialPlatformExpand;

				switch(e)
				{
					case SocialPlatformDefines.eSocialPlatform.Kakao:
						#if UNITY_ANDROID
						sp =  new SocialPlatformFactory_Kakao();
						#endif
						break;

					case SocialPlatformDefines.eSocialPlatform.DraveLio:
						switch(expand)
						{
							case SocialPlatformDefines.eSocialPlatformExpand.DraveLio_360:
								sp = new SocialPlatformFactory_DraveLio360();
								break;
							case SocialPlatformDefines.eSocialPlatformExpand.DraveLio_Original:
								sp = new SocialPlatformFactory_DraveLio();
								break;
							default:
								break;
						}

						break;

					case SocialPlatformDefines.eSocialPlatform.EditorMode:sp =  new SocialPlatformFactory_Editor();break;
					case SocialPlatformDefines.eSocialPlatform.CustomMode:sp = new SocialPlatformFactory_Custom();break;
				}
				
				ms_Instance = sp;
			}

			return ms_Instance;
		}
	}
	#endregion
	#region public
	public virtual SocialPlatform CreatePlatform()
	{
		return null;
	}
	
	public virtual SocialPlatformPluginReciver CreatePluginReciver()
	{
		return null;
	}
	
	public virtual SocialPlatformData.SendMessageData CreateSendMessageData(string message,SocialPlatformData.SocialPlatformFriendData targetFriend)
	{
		return CreateSendMessageData(message,targetFriend,SocialPlatformDefines.eSendMessageType.Chat);
	}
	
	public virtual SocialPlatformData.SendMessageData CreateSendMessageData(string message,SocialPlatformData.SocialPlatformFriendData targetFriend,SocialPlatformDefines.eSendMessageType messageType)
	{
		SocialPlatformData.SendMessageData	data	= new SocialPlatformData.SendMessageData();
		data.message									= message;
		data.friendInfo									= targetFriend;
		data.messageType									= messageType;

		return data;
	}
	
	public virtual SocialPlatformData.InviteFriendData CreateInviteFriendData(string message,SocialPlatformData.SocialPlatformFriendData targetFriend)
	{
		SocialPlatformData.InviteFriendData	data	= new SocialPlatformData.InviteFriendData();
		data.message									= message;
		data.friendInfo									= targetFriend;
		
		return data;
	}
	
	public virtual SocialPlatformData.SendGameScore CreateSendGameScoreData(long gameScore)
	{
		SocialPlatformData.SendGameScore	data = new SocialPlatformData.SendGameScore();
		data.gameScore										= gameScore;
		
		return data;
	}
	#endregion
}
