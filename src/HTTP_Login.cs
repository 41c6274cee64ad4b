/*
 * Reads a login reply. Parse keeps the JSON and, only when the success flag is true, copies the
 * crypto key, initial vector and account sequence into HTTP.instance. A failed login therefore
 * leaves those values as they were. The registered, takeTrophy, newWeek, purchased and newPresent
 * flags sit inside the nested result object and read as false when it is missing.
 */
using UnityEngine;

public class HTTP_Login : HTTP_Data
{
	// 리턴받은 값을 Parsing하기 위한 형태
	public enum eType
	{
		success	= 0,
		errorCode,
		token,
		cryptoKey,
		initialVector,
		blockExpire,

		result	,	// 로그인 결과
			accountSeq,
			registered,
			takeTrophy,
			newWeek,
			newWeekStart,
			newPresent,

			purchased,		//결제, 이체 보낸거 존재여부
		Count
	}

	public	bool	success			{ get { return _getBoolData(	eType.success.ToString()	); } }

	public bool resistered
	{
		get
		{
			JSONObject SubJson = jsonData.GetJSONObject( eType.result.ToString() );
			if (SubJson != null)
				return	SubJson.GetBoolean( eType.registered.ToString() );
			
			return	false;
		}
	}

	public	bool	takeTrophy
	{
		get
		{
			JSONObject SubJson = jsonData.GetJSONObject( eType.result.ToString() );
			if( SubJson != null )
				return	SubJson.GetBoolean( eType.takeTrophy.ToString() );
			return	false;
		}
	}

	public	bool	newWeek
	{
		get
		{
			JSONObject SubJson = jsonData.GetJSONObject( eType.result.ToString() );
			if( SubJson != null )
				return	SubJson.GetBoolean( eType.newWeek.ToString() );
			return	false;
		}
	}

	public	bool	purchased
	{
		get
		{
			JSONObject SubJson = jsonData.GetJSONObject( eType.result.ToString() );
			if( SubJson != null )
				return	SubJson.GetBoolean( eType.purchased.ToString() );
			return	false;
		}
	}

	//Mon Tue Wed Thu Fri Sat Sun
	public	string	newWeekStart
	{
		get
		{
			JSONObject SubJson = jsonData.GetJSONObject( eType.result.ToString() );
			if( SubJson != null )
				return	SubJson.GetString( eType.newWeekStart.ToString() );
			// With no result object this returns the string 6 instead of reading a value.
			return	"6";
		}
	}

	public	bool	newPresent
	{
		get
		{
			JSONObject SubJson = jsonData.GetJSONObject( eType.result.ToString() );
			if( SubJson != null )
				return	SubJson.GetBoolean( eType.newPresent.ToString() );
			return	false;
		}
	}

	public	string	errorCode		{ get { return _getStringData(	eType.errorCode.ToString()	); } }
	public	string	blockExpire		{ get { return _getStringData(	eType.blockExpire.ToString()	); } }

	public bool Parse(JSONObject reader)
	{
		if (reader == null)
			return	false;

		bool	retValue = true;

		jsonData = reader;
		if( success )
		{
			// Runs only on success and before Parse returns, so HTTP.instance holds the new keys
			// by the time the caller sees true.
			SetLoginInfo();
		}
		else
		{
			retValue = false;
		}

		return retValue;
	}

	public void SetLoginInfo()
	{
		HTTP.instance.cryptoKey = jsonData.GetString( eType.cryptoKey.ToString() );
		HTTP.instance.initialVector = jsonData.GetString( eType.initialVector.ToString() );

		JSONObject SubJson = jsonData.GetJSONObject( eType.result.ToString() );
		// accountSeq stays unchanged when the result object is absent, while the key and vector
		// above are written either way.
		if( SubJson != null ) HTTP.instance.accountSeq = SubJson.GetLong( eType.accountSeq.ToString() );
	}

	public void PrintData()
	{
	}
}
