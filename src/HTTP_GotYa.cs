/*
 * Reads a reply with mission numbers, a remaining trophy count, a car sequence and class, an item
 * number and a gold amount. Parse keeps the JSON as jsonData and returns its success flag. The
 * properties look up their keys through the base-class helpers.
 */
using UnityEngine;

public class HTTP_GotYa : HTTP_Data
{
	// 리턴받은 값을 Parsing하기 위한 형태
	public enum eType
	{
		success	= 0,
		errorCode,
		token,

		missions,
		remainTrophyCnt,
		carSeq,
		carClass,
		itemNo,
		goldAmt,

	
		Count
	}

	public	bool	success		{ get { return _getBoolData(	eType.success.ToString()	); } }
	public	string	errorCode	{ get { return _getStringData(	eType.errorCode.ToString()	); } }

	/// <summary>
	/// Evaluated anew on each access, so missionsCount and any indexing each trigger a fresh read.
	/// </summary>
	public	int		[]	missions				{ get { return _getIntArrayData( eType.missions.ToString() ); } }
	/// <summary>
	/// An absent missions array counts as zero.
	/// </summary>
	public	int		missionsCount				{ get { return ( missions == null ? 0 : missions.Length ); } }
	public	long	remainTrophyCnt				{ get { return _getLongData( eType.remainTrophyCnt.ToString() ); } }
	public	long	carSeq						{ get { return _getLongData( eType.carSeq.ToString() ); } }
	public	string	carClass					{ get { return _getStringData( eType.carClass.ToString() ); } }
	public	int		itemNo						{ get { return _getIntegerData( eType.itemNo.ToString() ); } }
	public	long	goldAmt						{ get { return _getLongData( eType.goldAmt.ToString() ); } }

	public bool Parse(JSONObject reader)
	{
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
