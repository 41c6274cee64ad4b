using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Data the social platform hands to the game and the requests the game hands to it.
/// </summary>
public class SocialPlatformData
{
	//! 로그인한 사용자 정보
	public class SocialPlatformUserData
	{
		public string userID				= string.Empty;		// 플랫폼 사용자 ID
		public string gameServerUserID		= string.Empty;		// 게임서버 로그인 ID
		public string nickName				= string.Empty;
		public string profileImageUrl		= string.Empty;

		public void Reset()
		{
			userID				= string.Empty;
			gameServerUserID	= string.Empty;
			nickName			= string.Empty;
			profileImageUrl		= string.Empty;
		}
	}

	//! 친구 정보
	public class SocialPlatformFriendData
	{
		public string userID				= string.Empty;
		public string gameServerUserID		= string.Empty;
		public string nickName				= string.Empty;
		public string profileImageUrl		= string.Empty;
		public bool isSupportedDevice		= false;
		public bool isMessageBlocked		= false;
	}

	//! 앱을 사용하지 않는 친구(초대 대상)
	public class SocialPlatformNoneAppFriendData : SocialPlatformFriendData
	{
		public bool isSentInvitMessage		= false;

		/// <summary>
		/// The key the game's invite records are kept under.
		/// </summary>
		public virtual string GetInviteUserKey()
		{
			return userID;
		}
	}

	//! 친구 목록
	public class SocialPlatformFriendDataList
	{
		public List<SocialPlatformFriendData> appFriendList = new List<SocialPlatformFriendData>();
		public List<SocialPlatformNoneAppFriendData> noneAppFriendList = new List<SocialPlatformNoneAppFriendData>();

		public bool isRecivedAppFriendList		= false;
		public bool isRecivedNoneAppFriendList	= false;

		public void Reset()
		{
			appFriendList.Clear();
			noneAppFriendList.Clear();
			isRecivedAppFriendList		= false;
			isRecivedNoneAppFriendList	= false;
		}

		/// <summary>
		/// true adds an app friend; false adds a contact who does not play, which must be a
		/// SocialPlatformNoneAppFriendData.
		/// </summary>
		public void AddFriendData(bool isAppFriend, SocialPlatformFriendData friendData)
		{
			if(isAppFriend)
			{
				appFriendList.Add(friendData);
			}
			else
			{
				noneAppFriendList.Add(friendData as SocialPlatformNoneAppFriendData);
			}
		}

		public SocialPlatformFriendData GetAppFriendData(string userID)
		{
			foreach(SocialPlatformFriendData friendData in appFriendList)
			{
				if(friendData.userID == userID)
					return friendData;
			}
			return null;
		}

		public SocialPlatformFriendData GetAppFriendDataForGameServerID(string gameServerUserID)
		{
			foreach(SocialPlatformFriendData friendData in appFriendList)
			{
				if(friendData.gameServerUserID == gameServerUserID)
					return friendData;
			}
			return null;
		}

		public void DebugPrint()
		{
			if(Glocalization.instance.spec.isDebugLog == false)
				return;

			foreach(SocialPlatformFriendData friendData in appFriendList)
			{
				Debug.Log("appFriend : " + friendData.userID + " " + friendData.gameServerUserID + " " + friendData.nickName);
			}
			foreach(SocialPlatformNoneAppFriendData friendData in noneAppFriendList)
			{
				Debug.Log("noneAppFriend : " + friendData.userID + " " + friendData.nickName);
			}
		}
	}

	//! 쪽지보내기 요청
	public class SendMessageData
	{
		public SocialPlatformFriendData friendInfo;
		public string message;
		public SocialPlatformDefines.eSendMessageType messageType;
	}

	//! 친구초대 요청
	public class InviteFriendData
	{
		public SocialPlatformFriendData friendInfo;
		public string message;
	}

	//! 스코어 전송 요청
	public class SendGameScore
	{
		public long gameScore;
	}

	//! 360 Openplatform 친구 정보
	public class DraveLio360
	{
		public class AppFriendData : SocialPlatformFriendData
		{
		}

		public class NoneAppFriendData : SocialPlatformNoneAppFriendData
		{
			public string phoneNumber = string.Empty;
		}
	}
}
