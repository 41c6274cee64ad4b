using UnityEngine;

public class SocialPlatformPluginSender_DraveLio_Android : SocialPlatformPluginSender_Android
{
	#region public	
	public override void SendMessage(SocialPlatformData.SendMessageData data)
	{
#if UNITY_ANDROID
		m_JavaObject.Call("SendMessage",data.friendInfo.userID,data.message,data.messageType);
#endif
	}
	
	public override void InviteFriend(SocialPlatformData.InviteFriendData data)
	{
#if UNITY_ANDROID
		SocialPlatformData.DraveLio360.NoneAppFriendData nonAppFriendData = data.friendInfo as SocialPlatformData.DraveLio360.NoneAppFriendData;
		
		m_JavaObject.Call("InviteFriend",nonAppFriendData.userID.ToString(),nonAppFriendData.phoneNumber.ToString(),data.message);
#endif
	}
	#endregion
}
