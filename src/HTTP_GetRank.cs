/*
 * Reads a ranking reply whose friends array holds one object per entry. Parse keeps the reply as
 * jsonData and returns its success flag. friendsCount and GetFriendInfo then read the stored
 * array, and each FriendInfo property reads its field from one element when accessed. PrintData
 * logs the raw reply and the entry count when the debug-log switch is on. It is virtual so a
 * subclass can log its own line first.
 */
using UnityEngine;

public class HTTP_GetRank : HTTP_Data
{
	// 리턴받은 값을 Parsing하기 위한 형태
	public enum eType
	{
		success				= 0,
		errorCode,
		token,

		friends,
		userId				,
		gameMode			,
		accountSeq			,
		score				,
		carNo				,
		carClass			,
		canPresent			,
		sentPresent			,
		boastReject			,
		carX				,
		carY				,
		matchRejectFlag		,
		grade				,
		isDormancy			,
		ladderClassNo		,

		Count
	}

	public	bool	success		{ get { return _getBoolData(	eType.success.ToString()	); } }
	public	string	errorCode	{ get { return _getStringData(	eType.errorCode.ToString()	); } }

	public	JSONObject[]	friends			{ get { return jsonData.GetJSONArray( eType.friends.ToString() ); } }
	public	int		friendsCount
	{
		get
		{
			// A missing friends array counts as zero entries, so GetFriendInfo then returns null
			// for every index.
			if( friends != null )
			{
				return friends.Length;
			}
			return 0;
		}
	}

	/// <summary>
	/// Wraps a single array element. It holds a reference to the JSONObject it was given, and each
	/// property reads from that element when accessed.
	/// </summary>
	public class FriendInfo
	{
		private	readonly JSONObject mJson;

		public FriendInfo(JSONObject json)
		{
			mJson = json;
		}

		public	string	userId			{ get { return mJson.GetString(	eType.userId.ToString()			); } }
		public	long	accountSeq		{ get { return mJson.GetLong(	eType.accountSeq.ToString()		); } }
		public	string	gameMode		{ get { return mJson.GetString(	eType.gameMode.ToString()		); } }
		public	int		score			{ get { return mJson.GetInt(    eType.score.ToString()			); } }
		/// <summary>
		/// Shifted down by one, so a server car number of 1 becomes 0.
		/// </summary>
		public	int		carNo			{ get { return mJson.GetInt(    eType.carNo.ToString()			) - 1; } }
		public	string	carClass		{ get { return mJson.GetString( eType.carClass.ToString()		); } }
		public	bool	canPresent		{ get { return mJson.GetBoolean(eType.canPresent.ToString()		); } }
		public	bool	sentPresent		{ get { return mJson.GetBoolean(eType.sentPresent.ToString()	); } }
		public	bool	boastReject		{ get { return mJson.GetBoolean(eType.boastReject.ToString()	); } }
		public	int		carX			{ get { return mJson.GetInt(    eType.carX.ToString()			); } }
		public	int		carY			{ get { return mJson.GetInt(    eType.carY.ToString()			); } }
		public	bool	matchRejectFlag	{ get { return mJson.GetBoolean(eType.matchRejectFlag.ToString()); } }
		public	bool	isDormancy		{ get { return mJson.GetBoolean(eType.isDormancy.ToString()	); } }
		public	string	grade			{ get { return mJson.GetString(eType.grade.ToString()		); } }
		public	int		ladderClassNo	{ get { return mJson.GetInt(eType.ladderClassNo.ToString()	); } }
	}

	public FriendInfo GetFriendInfo( int index )
	{
		// An out-of-range index gives null rather than an exception, so callers must check the
		// result.
		if( index < 0 || index >= friendsCount ) return null;
		return new FriendInfo( friends[ index ] );
	}

	public bool Parse(JSONObject reader)
	{
		if (reader == null)
			return	false;

		bool	retValue = true;

		jsonData = reader;
		if( success )
		{
		}
		else
		{
			retValue = false;
		}

		return retValue;
	}


	public virtual void PrintData()
	{
		if( Glocalization.instance.spec.isDebugLog )
		{
			Debug.Log( ToString() + " RecvData : " + jsonData.ToString() );
			Debug.Log( ToString() + "FriendsCount : " + friendsCount );
		}
	}
}
