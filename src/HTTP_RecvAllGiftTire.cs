/*
 * Reads a reply with only the common fields; Parse keeps the JSON and returns false for a null
 * reader or a false success flag.
 */
using UnityEngine;

public class HTTP_RecvAllGiftTire : HTTP_Data
{
	public enum eType
	{
		success	= 0,
		errorCode,
		token,
		Count
	}

	public	bool	success		{ get { return _getBoolData(	eType.success.ToString()	); } }
	public	string	errorCode	{ get { return _getStringData(	eType.errorCode.ToString()	); } }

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
