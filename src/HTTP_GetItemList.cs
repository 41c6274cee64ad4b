/*
 * Reads one server reply that holds an item list plus toolbox retry and rebuy values. Parse keeps
 * the reply as jsonData and returns its success flag. The items and toolbox properties read
 * jsonData on each access, so Parse must run before them. itemCode and itemCount look up one
 * element of the items array by index, and return -1 with a logged warning when the index is out
 * of range. PrintData logs the raw reply only when the debug-log switch is on.
 */
using UnityEngine;

public class HTTP_GetItemList : HTTP_Data
{
	// 리턴받은 값을 Parsing하기 위한 형태
	public enum eType
	{
		success	= 0,
		errorCode,
		token,
		toolboxRetryCount,
		toolboxRebuyGoldAmt,
		items,
			itemCode,
			itemCount,
		Count
	}

	public	bool	success			{ get { return _getBoolData( eType.success.ToString() ); } }
	public	string	errorCode		{ get { return _getStringData( eType.errorCode.ToString() ); } }

	public	int		itemsCount      { get { return ( items != null ? items.Length : 0 ); } }
	public	JSONObject[]	items	{ get {
			return jsonData.GetJSONArray( eType.items.ToString() );
	} }

	public	int		toolboxRetryCount		{ get { return jsonData.GetInt( eType.toolboxRetryCount.ToString() ); } }
	public	long	toolboxRebuyGoldAmt		{ get { return jsonData.GetLong( eType.toolboxRebuyGoldAmt.ToString() ); } }

	public int itemCode(int index)
	{
		// The range check uses itemsCount, so when the items array is absent every index, 0
		// included, yields -1.
		if( index < 0 || index >= itemsCount )
		{
			Debug.LogWarning( "[HTTP_GetItemList] Overflow index : " + index );
			return -1;
		}
		return items[ index ].GetInt( eType.itemCode.ToString() );
	}

	public int itemCount(int index)
	{
		if( index < 0 || index >= itemsCount )
		{
			Debug.LogWarning( "[HTTP_GetItemList] Overflow index : " + index );
			return -1;
		}
		return items[ index ].GetInt( eType.itemCount.ToString() );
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

	public void PrintData()
	{
		if( Glocalization.instance.spec.isDebugLog )
		{
			Debug.Log( ToString() + " RecvData : " + jsonData.ToString() );
		}
	}
}
