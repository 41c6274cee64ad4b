/*
 * Reads a versus match history reply whose matches array holds one object per match. Parse keeps
 * the reply as jsonData and returns its success flag. Each accessor takes a match index, checks it
 * against matchesCount, and reads one field from that element. The matches array is fetched from
 * jsonData again on every access, including inside the count check. An out-of-range index logs a
 * warning and returns a value that depends on the type: -1 for numbers, null for gameMode, and an
 * empty string for matchResult and updateDate.
 */
using UnityEngine;

public class HTTP_GetVersusList : HTTP_Data
{
	// 리턴받은 값을 Parsing하기 위한 형태
	public enum eType
	{
		success	= 0,
		errorCode,
		token,
		matches,

		matchNo			,
		gameMode		,
		score			,
		gold			,
		chacha			,
		carDestroy		,
		distance		,
		versusAccountSeq,
		versusScore		,
		versusGold		,
		versusChacha	,
		versusCarDestroy,
		versusDistance	,
		matchResult		,
		updateDate		,
		Count
	}

	public	bool	success		{ get { return _getBoolData(	eType.success.ToString()	); } }
	public	string	errorCode	{ get { return _getStringData(	eType.errorCode.ToString()	); } }

	/// <summary>
	/// Zero when the array is absent, which makes every index fail the range checks below.
	/// </summary>
	public	int		matchesCount		{ get { return ( matches != null ? matches.Length : 0 ); } }
	public	JSONObject[]	matches	{ get {
			return jsonData.GetJSONArray( eType.matches.ToString() );
	} }

	/// <summary>
	/// With three matches, index 2 passes because 2 &lt; 3 and its matchNo is read as a long; index
	/// 3 logs a warning and returns -1.
	/// </summary>
	public	long	matchNo(int index)
	{
		if( index < 0 || index >= matchesCount )
		{
			Debug.LogWarning( "[HTTP_GetVersusList] Overflow index : " + index );
			return -1;
		}
		return matches[ index ].GetLong( eType.matchNo.ToString() );
	}

	public	long	score(int index)
	{
		if( index < 0 || index >= matchesCount )
		{
			Debug.LogWarning( "[HTTP_GetVersusList] Overflow index : " + index );
			return -1;
		}
		return matches[ index ].GetLong( eType.score.ToString() );
	}

	/// <summary>
	/// On a bad index this returns null, not an empty string as matchResult and updateDate do.
	/// </summary>
	public	string	gameMode(int index)
	{
		if( index < 0 || index >= matchesCount )
		{
			Debug.LogWarning( "[HTTP_GetVersusList] Overflow index : " + index );
			return null;
		}
		return matches[ index ].GetString( eType.gameMode.ToString() );
	}

	public	long	gold(int index)
	{
		if( index < 0 || index >= matchesCount )
		{
			Debug.LogWarning( "[HTTP_GetVersusList] Overflow index : " + index );
			return -1;
		}
		return matches[ index ].GetLong( eType.gold.ToString() );
	}

	public	long	chacha(int index)
	{
		if( index < 0 || index >= matchesCount )
		{
			Debug.LogWarning( "[HTTP_GetVersusList] Overflow index : " + index );
			return -1;
		}
		return matches[ index ].GetLong( eType.chacha.ToString() );
	}

	public	long	carDestroy(int index)
	{
		if( index < 0 || index >= matchesCount )
		{
			Debug.LogWarning( "[HTTP_GetVersusList] Overflow index : " + index );
			return -1;
		}
		return matches[ index ].GetLong( eType.carDestroy.ToString() );
	}

	public	long	distance(int index)
	{
		if( index < 0 || index >= matchesCount )
		{
			Debug.LogWarning( "[HTTP_GetVersusList] Overflow index : " + index );
			return -1;
		}
		return matches[ index ].GetLong( eType.distance.ToString() );
	}

	/// <summary>
	/// The versus accessors read the opponent-side fields of the same match element and return the
	/// same -1 on a bad index.
	/// </summary>
	public	long	versusAccountSeq(int index)
	{
		if( index < 0 || index >= matchesCount )
		{
			Debug.LogWarning( "[HTTP_GetVersusList] Overflow index : " + index );
			return -1;
		}
		return matches[ index ].GetLong( eType.versusAccountSeq.ToString() );
	}

	public	long	versusScore(int index)
	{
		if( index < 0 || index >= matchesCount )
		{
			Debug.LogWarning( "[HTTP_GetVersusList] Overflow index : " + index );
			return -1;
		}
		return matches[ index ].GetLong( eType.versusScore.ToString() );
	}

	public	long	versusGold(int index)
	{
		if( index < 0 || index >= matchesCount )
		{
			Debug.LogWarning( "[HTTP_GetVersusList] Overflow index : " + index );
			return -1;
		}
		return matches[ index ].GetLong( eType.versusGold.ToString() );
	}

	public	long	versusChacha(int index)
	{
		if( index < 0 || index >= matchesCount )
		{
			Debug.LogWarning( "[HTTP_GetVersusList] Overflow index : " + index );
			return -1;
		}
		return matches[ index ].GetLong( eType.versusChacha.ToString() );
	}

	public	long	versusCarDestroy(int index)
	{
		if( index < 0 || index >= matchesCount )
		{
			Debug.LogWarning( "[HTTP_GetVersusList] Overflow index : " + index );
			return -1;
		}
		return matches[ index ].GetLong( eType.versusCarDestroy.ToString() );
	}

	public	long	versusDistance(int index)
	{
		if( index < 0 || index >= matchesCount )
		{
			Debug.LogWarning( "[HTTP_GetVersusList] Overflow index : " + index );
			return -1;
		}
		return matches[ index ].GetLong( eType.versusDistance.ToString() );
	}

	/// <summary>
	/// On a bad index this returns string.Empty, so a caller sees the same result as for an empty
	/// stored value.
	/// </summary>
	public	string	matchResult(int index)
	{
		if( index < 0 || index >= matchesCount )
		{
			Debug.LogWarning( "[HTTP_GetVersusList] Overflow index : " + index );
			return string.Empty;
		}
		return matches[ index ].GetString( eType.matchResult.ToString() );
	}

	public	string	updateDate(int index)
	{
		if( index < 0 || index >= matchesCount )
		{
			Debug.LogWarning( "[HTTP_GetVersusList] Overflow index : " + index );
			return string.Empty;
		}
		return matches[ index ].GetString( eType.updateDate.ToString() );
	}

	/// <summary>
	/// A null reader returns false before jsonData changes; otherwise the reply is stored and its
	/// success flag decides the result.
	/// </summary>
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
