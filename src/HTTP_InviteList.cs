/*
 * Reads a reply that lists invitations, with one object per entry holding a user id and an invite
 * date. Parse keeps the JSON as jsonData and returns its success flag. userId and inviteDate check
 * the index against invitationsCount, then read that element.
 */
using UnityEngine;

public class HTTP_InviteList : HTTP_Data
{
	// 리턴받은 값을 Parsing하기 위한 형태
	public enum eType
	{
		success	= 0,
		errorCode,
		token,
		invitations,
			userId,
			inviteDate,

		Count
	}

	public	bool	success		{ get { return _getBoolData(	eType.success.ToString()	); } }
	public	string	errorCode	{ get { return _getStringData(	eType.errorCode.ToString()	); } }

	public	int		invitationsCount	{ get { return ( invitations != null ? invitations.Length : 0 ); } }
	public	JSONObject[]	invitations		{ get {
			return jsonData.GetJSONArray( eType.invitations.ToString() );
	} }

	public	string	userId(int index)
	{
		// An out-of-range index, or any index when the array is absent, logs a warning and yields
		// string.Empty.
		if( index < 0 || index >= invitationsCount )
		{
			Debug.LogWarning( "[HTTP_inviteList] Overflow index : " + index );
			return string.Empty;
		}
		return invitations[ index ].GetString( eType.userId.ToString() );
	}

	public	string	inviteDate(int index)
	{
		if( index < 0 || index >= invitationsCount )
		{
			Debug.LogWarning( "[HTTP_inviteList] Overflow index : " + index );
			return string.Empty;
		}
		return invitations[ index ].GetString( eType.inviteDate.ToString() );
	}

	public bool Parse(JSONObject reader)
	{
		// A null reader returns false before jsonData changes.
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

	public void PrintData()
	{
	}
}
