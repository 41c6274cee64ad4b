/*
 * Reads a reply that returns one car sequence number; Parse keeps the JSON as jsonData and returns
 * its success flag.
 */
using UnityEngine;

public class HTTP_GiveEventCar : HTTP_Data
{
	public enum eType
	{
		success = 0,
		errorCode,
		token,

		carSeq,
		Count
	}

	public	bool	success		{ get { return _getBoolData(eType.success.ToString()); } }
	public	string	errorCode	{ get { return _getStringData(eType.errorCode.ToString()); } }

	/// <summary>
	/// Read as a long through the base-class helper after Parse has stored the reply.
	/// </summary>
	public	long	carSeq		{ get { return _getLongData(eType.carSeq.ToString()); } }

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
