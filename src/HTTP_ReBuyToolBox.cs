/*
 * Reads a toolbox rebuy reply with the item number received and the gold left. Parse keeps the
 * JSON as jsonData and returns its success flag, and both values are read through the base-class
 * helpers.
 */
using UnityEngine;

public class HTTP_ReBuyToolBox : HTTP_Data
{
	public enum eType
	{
		success			= 0,
		errorCode,
		token,
		toolboxItemNo,
		remainGoldAmt,
		Count
	}

	public	bool	success		{ get { return _getBoolData(	eType.success.ToString()	); } }
	public	string	errorCode	{ get { return _getStringData(	eType.errorCode.ToString()	); } }

	public	int	toolboxItemNo		{ get { return _getIntegerData(	eType.toolboxItemNo.ToString()	); } }
	public	long	remainGoldAmt		{ get { return _getLongData(	eType.remainGoldAmt.ToString()	); } }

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
