/*
 * Reads an invitation reply that carries an invite count, a car number and sequence, and mission
 * numbers. Parse keeps the JSON as jsonData and returns its success flag. The properties look up
 * their keys through the base-class helpers.
 */
using UnityEngine;

public class HTTP_Invite : HTTP_Data
{
	// 리턴받은 값을 Parsing하기 위한 형태
	public enum eType
	{
		success	= 0,
		errorCode,
		token,
		inviteCnt,
		carNo,
		carSeq,
		missions,

		Count
	}

	public	bool	success		{ get { return _getBoolData(	eType.success.ToString()	); } }
	public	string	errorCode	{ get { return _getStringData(	eType.errorCode.ToString()	); } }

	public	int		inviteCnt	{ get { return _getIntegerData(	eType.inviteCnt.ToString()	); } }
	/// <summary>
	/// Shifted down by one, so a stored car number of 1 becomes 0.
	/// </summary>
	public	int		carNo		{ get { return _getIntegerData(	eType.carNo.ToString()		)-1; } }
	public	long	carSeq		{ get { return _getLongData(	eType.carSeq.ToString()		); } }

	public	int		[]	missions		{ get { return _getIntArrayData( eType.missions.ToString() ); } }
	/// <summary>
	/// An absent missions array counts as zero.
	/// </summary>
	public	int		missionsCount		{ get { return ( missions == null ? 0 : missions.Length ); } }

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

	public void PrintData()
	{
	}
}
