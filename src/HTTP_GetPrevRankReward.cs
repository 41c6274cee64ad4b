/*
 * Reads a reply that carries a previous rank; Parse keeps the JSON as jsonData and returns the
 * reply's success flag.
 */
using UnityEngine;

public class HTTP_GetPrevRankReward : HTTP_Data
{
	// 리턴받은 값을 Parsing하기 위한 형태
	public enum eType
	{
		success	= 0,
		errorCode,
		token,
		rank,
		Count
	}

	public	bool	success		{ get { return _getBoolData(	eType.success.ToString()	); } }
	public	string	errorCode	{ get { return _getStringData(	eType.errorCode.ToString()	); } }

	/// <summary>
	/// Shifted down by one, so a server rank of 1 becomes 0.
	/// </summary>
	public int		rank		{ get { return _getIntegerData(	eType.rank.ToString()		) - 1; } }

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
