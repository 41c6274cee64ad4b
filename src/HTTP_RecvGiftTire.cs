/*
 * Reads a gift receive reply: the received type and quantity, and for equipment an item number,
 * item key, grade and two option numbers. Parse keeps the JSON as jsonData and returns its success
 * flag. Each getter looks up its key through the base-class helper matching its type.
 */
using UnityEngine;

public class HTTP_RecvGiftTire : HTTP_Data
{
	public enum eType
	{
		success	= 0,
		errorCode,
		token,
		recvType,
		recvQty,
		equipItemNo,
		equipItemNoKey,
		optionNo1,
		optionNo2,
		grade,
		Count
	}

	public	bool	success		{ get { return _getBoolData(	eType.success.ToString()	); } }
	public	string	errorCode	{ get { return _getStringData(	eType.errorCode.ToString()	); } }

	public	string	recvType			{ get { return _getStringData( eType.recvType.ToString() ); } }
	public	long	recvQty				{ get { return _getLongData( eType.recvQty.ToString() ); } }

	//장비지급시 제공되는 장비번호키  GiftTireList에서 : equipItemNoKey : equipNoKeys[0]
	public	string	equipItemNoKey		{ get { return _getStringData( eType.equipItemNoKey.ToString() ); } }

	// 기물지급시 제공되는 장비번호
	public	int	equipItemNo			{ get { return _getIntegerData( eType.equipItemNo.ToString() ); } }

	/// <summary>
	/// grade is read as a string, while the two option numbers are read as ints.
	/// </summary>
	public	string	grade				{ get { return _getStringData( eType.grade.ToString() ); } }
	public	int	optionNo1			{ get { return _getIntegerData( eType.optionNo1.ToString() ); } }
	public	int	optionNo2			{ get { return _getIntegerData( eType.optionNo2.ToString() ); } }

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
