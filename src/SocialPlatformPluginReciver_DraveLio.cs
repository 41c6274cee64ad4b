/*
 * Replaces the base receiver's log-only success handlers for user info, app friends and non-app
 * friends. Each one parses the plugin's JSON string, copies fields into SocialPlatformDataBase,
 * and only then reports success, so the waiting handler reads data that is already stored.
 * LocalUser, FriendInfo and NonFriendInfo keep a JSONObject and read a key on every property
 * access. FriendList and NonAppFriendList build their entry lists in their constructors. An empty
 * string or null input logs an error and calls Debug.Break, which pauses the editor, and then
 * construction goes on anyway.
 */
using UnityEngine; 
using System; 
using System.Collections.Generic; 
 
public class SocialPlatformPluginReciver_DraveLio :SocialPlatformPluginReciver  
{ 
	#region class
	[System.Serializable]
	public class LocalUser
	{
		private readonly JSONObject mJson;
		
		//사용자 식별 번호
		public string user_id{
			// user_id and cn both read the "cn" key, so they always return the same value.
			get{return mJson.GetString("cn");}
		}
		
		//사용자 식별 번호
		public string cn{
			get{ return mJson.GetString("cn");}
		}
		
		//사용자 이름
		public string name{
			// name and nickname both read "nickname".
			get{return mJson.GetString("nickname"); }
		}
		
		//프로필 사진 URL
		public string profile_image_url{
			get{ return mJson.GetString("profileImageUrl");}
		}
		
		// 닉네임
		public string nickname{
			get{ return mJson.GetString("nickname");}
		}
		
		//자기소개 문구
		public string introductryText{
			get{ return mJson.GetString("introductryText");}
		}
		
		public LocalUser(string jsonString)
		{
			if(string.IsNullOrEmpty(jsonString))
			{
				Debug.LogError("LocalUser jsonString is empty.");
				Debug.Break();
			}

			mJson = new JSONObject(jsonString);
		}
	}
	
	[System.Serializable]
	public class FriendList
	{
		private readonly JSONObject mJson;
		
		public List<FriendInfo> appFriendList = new List<FriendInfo>();
		public List<FriendInfo> nonfriendList = new List<FriendInfo>();
		
		public FriendList(string jsonString)
		{
			if(string.IsNullOrEmpty(jsonString))
			{
				Debug.LogError("jsonString is empty.");
				Debug.Break();
			}
			
			mJson = new JSONObject(jsonString);
			
			if(Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("lss friendList = "+jsonString);
			}

			// App friends come from "playedList" and non-app friends from "unplayedList". A
			// missing array, returned as null, leaves its list empty.
			JSONObject[] appFriendArray = mJson.GetJSONArray("playedList");
			JSONObject[] noneAppFriendArray = mJson.GetJSONArray("unplayedList");
			
			appFriendList.Clear();
			
			if(appFriendArray != null)
			{
				foreach(JSONObject json in appFriendArray)
				{
					appFriendList.Add(new FriendInfo(json));
					
					if(Glocalization.instance.spec.isDebugLog)
					{
						Debug.Log("appFriendList = "+json.ToString());
					}
				}
			}
			
			nonfriendList.Clear();
			
			if(noneAppFriendArray != null)
			{
				foreach(JSONObject json in noneAppFriendArray)
				{
					nonfriendList.Add(new FriendInfo(json));
					
					if(Glocalization.instance.spec.isDebugLog)
					{
						Debug.Log("nonfriendList = "+json.ToString());
					}
				}
			}
		}
	}
	
	[System.Serializable]
	public class FriendInfo
	{
		private readonly JSONObject mJson;
		/// <summary>
		/// Taken once in the constructor from the "profile" sub-object. user_id reads the top-level
		/// object, while the other properties read this one. The expected shape is {"cn": ...,
		/// "profile": {"nickname": ..., "profileImageUrl": ..., "phoneNumber": ...,
		/// "introductryText": ...}}.
		/// </summary>
		private readonly JSONObject profilemJson;		
		
		//사용자 식별 번호
		public string user_id
		{ 
			get{ return mJson.GetString("cn");}
		}
		//자기소개 문구
		public string introductryText
		{
			get{return profilemJson.GetString("introductryText"); }
		}
		
		//닉네임
		public string nickname
		{
			get{return profilemJson.GetString("nickname"); }
		}
		
		//프로필 사진 URL
		public string profile_image_url
		{
			get{return profilemJson.GetString("profileImageUrl"); }
		}
		
		//휴대폰번호
		public string phone
		{
			get{ return profilemJson.GetString("phoneNumber"); }
		}
		
		public FriendInfo(JSONObject jsonObject)
		{
			if(jsonObject == null)
			{
				Debug.LogError("jsonObject is null.");
				Debug.Break();
			}

			mJson = jsonObject;
			profilemJson = mJson.GetJSONObject("profile");
		}
	}
	
	public class NonFriendInfo
	{
		private readonly JSONObject mJson;
		private readonly JSONObject profilemJson;
		
		//사용자 식별 번호
		public string user_id
		{
			get{ return mJson.GetString("cn");}
		}
		//휴대폰번호
		public string phone
		{
			get{return profilemJson.GetString("phoneNumber"); }
		}
		
		//닉네임
		public string nickname
		{
			get{return profilemJson.GetString("nickname");}
		}
		
		//프로필 사진 URL
		public string profile_image_url
		{
			get{return profilemJson.GetString("profileImageUrl"); }
		}
		
		//자기소개 문구
		public string introductryText
		{
			get{return profilemJson.GetString("introductryText");}
		}
		
		public NonFriendInfo(JSONObject jsonObject)
		{
			if(jsonObject == null)
			{
				Debug.LogError("jsonObject is null.");
				Debug.Break();
			}
			
			mJson = jsonObject;
			profilemJson = mJson.GetJSONObject("profile");
		}
	}
	
	public class NonAppFriendList
	{
		private readonly JSONObject mJson;
		public List<NonFriendInfo> nonfriendList = new List<NonFriendInfo>();
		
		public NonAppFriendList(string jsonString ) 
		{
			
			if(string.IsNullOrEmpty(jsonString))
			{
				Debug.LogError("jsonString is empty.");
				Debug.Break();
			}
			mJson = new JSONObject(jsonString);
			
			// Reads a "data" array, a different key from the "unplayedList" that FriendList uses.
			// A null array yields an empty list.
			JSONObject[] datas = mJson.GetJSONArray("data");

			if(Glocalization.instance.spec.isDebugLog)
			{
				Debug.Log("lss nonappfriends ="+datas);
			}

			nonfriendList.Clear();
			
			if(datas != null)
			{
				foreach(JSONObject json in datas)
				{
					nonfriendList.Add(new NonFriendInfo(json));
				}
			}
		}
	}
	#endregion


	#region public
	public override void SucceedGetUserInfo(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"SucceedGetUserInfo :"+arg);
		}
		
		LocalUser user = new LocalUser(arg);
		
		SocialPlatformData.SocialPlatformUserData userData = SocialPlatformDataBase.instance.userData;
		
		// Reset runs before the four fields are assigned. userID and gameServerUserID both receive
		// the "cn" value.
		userData.Reset();
		userData.userID = user.user_id;
		userData.gameServerUserID = user.cn;
		userData.nickName = user.nickname;
		userData.profileImageUrl = user.profile_image_url;
		
		ResponseResult result = new ResponseResult();
		result.InitSuccess();
		
		// The reply is sent only after userData has been filled, so the GetUserInfo handler reads
		// the new values.
		SocialPlatform.instance.GetUserInfo_Response(result);
	}

	public override void SuccessAppFriendList(string arg)
	{
		if(Glocalization.instance.spec.isDebugLog)
		{
			Debug.Log( name+"SuccessAppFriendList :"+arg);
		}

		FriendList friends = new FriendList(arg);
		SocialPlatformData.SocialPlatformFriendDataList friendList = SocialPlatformDataBase.instance.friendDataList;
		// Reset runs before any entries are added. Only appFriendList is copied here, and each
		// entry is added with true, where the non-app path below passes false.
		friendList.Reset();
		for(int i=0; i < friends.appFriendList.Count; i++)          
		{
			FriendInfo person = friends.appFriendList[i];
			
			SocialPlatformData.DraveLio360.AppFriendData temp = new SocialPlatformData.DraveLio360.AppFriendData();
			temp.userID = person.user_id;
			// The game server ID is the same "cn" value as userID.
			temp.gameServerUserID = person.user_id;
			temp.nickName = person.nickname;
			temp.profileImageUrl = person.profile_image_url;
			// These flags are fixed values and are not read from the JSON.
			temp.isSupportedDevice = true;
			temp.isMessageBlocked = false;
			
			friendList.AddFriendData(true,temp);
		}
		
		friendList.DebugPrint();
		
		ResponseResult result = new ResponseResult();
		result.InitSuccess();
		
		// GetAppFriends_Response sets isRecivedAppFriendList before it dispatches to the caller.
		SocialPlatform.instance.GetAppFriends_Response(result);
	}
	
	public override void SuccessNoneAppFriendList(string arg)
	{	

		NonAppFriendList nonAppFriends = new NonAppFriendList(arg);
		SocialPlatformData.SocialPlatformFriendDataList friendList = SocialPlatformDataBase.instance.friendDataList;
		for(int i=0; i < nonAppFriends.nonfriendList.Count; i++)
		{
			NonFriendInfo person = nonAppFriends.nonfriendList[i];
			
			SocialPlatformData.DraveLio360.NoneAppFriendData temp = new SocialPlatformData.DraveLio360.NoneAppFriendData();
			temp.userID = person.user_id;
			temp.nickName = person.nickname;
			temp.phoneNumber = person.phone;
			// The image URL is set to an empty string, and the device and block flags are fixed,
			// for every non-app friend.
			temp.profileImageUrl = string.Empty;
			temp.isSupportedDevice = true;
			temp.isMessageBlocked = false;
			
			friendList.AddFriendData(false, temp);
		}
		
		ResponseResult result = new ResponseResult();
		result.InitSuccess();
		
		// GetNoneAppFriends_Response marks the non-app list as received before it dispatches.
		SocialPlatform.instance.GetNoneAppFriends_Response(result);
	}
	#endregion
} 
