/*
 * Reads a character selection reply that holds only the common fields; Parse keeps the JSON and
 * returns false when the reader is null or success is false.
 */
using UnityEngine;

public class HTTP_SelectCharacter : HTTP_Data
{
	// 리턴받은 값을 Parsing하기 위한 형태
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
            return false;

        bool retValue = true;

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
