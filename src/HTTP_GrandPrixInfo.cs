/*
 * Reads a grand prix info reply: status, title, rate, join date, a car-number limit and a nested
 * bestScore object. Parse keeps the JSON as jsonData and returns its success flag. The best-score
 * properties read from the nested object and fall back to 0 when it is missing.
 */
using UnityEngine;

public class HTTP_GrandPrixInfo : HTTP_Data
{
	// 리턴받은 값을 Parsing하기 위한 형태
	public enum eType
	{
		success	= 0,
		errorCode,
		token,

		status,
		bestScore,
			carNo,
			score,
			chacha,
			gold,
			carDestory,
			distance,

		myRate,
		joinDate,
		titleName,
		limitCarNo,
	}

	public	bool	success		{ get { return _getBoolData(	eType.success.ToString()	); } }
	public	string	errorCode	{ get { return _getStringData(	eType.errorCode.ToString()	); } }

	public	string	status		{ get { return _getStringData(	eType.status.ToString()		); } }
	
	/// <summary>
	/// The key is the literal grandprixTitle, not eType.titleName, so the enum name does not match
	/// the JSON key.
	/// </summary>
	public	string	titleName	{ get { return _getStringData(	"grandprixTitle"			); } }
	/// <summary>
	/// Reads the top-level carNo, not the one inside bestScore, shifted down by one; a stored 3
	/// becomes 2.
	/// </summary>
	public	int		limitCarNo	{ get { return jsonData.GetInt( "carNo") - 1; } }

	public	JSONObject	bestScore	{ get { return _getObjectData( eType.bestScore.ToString() ) ; } }
	/// <summary>
	/// With no bestScore this yields 0 without the shift; when bestScore is present, a stored 1
	/// becomes 0.
	/// </summary>
	public	int		carNo		{ get { return ( bestScore == null ? 0 : bestScore.GetInt( eType.carNo.ToString() ) - 1 ) ; } }
	public	int		score		{ get { return ( bestScore == null ? 0 : bestScore.GetInt( eType.score.ToString() ) ) ; } }
	public	int		chacha		{ get { return ( bestScore == null ? 0 : bestScore.GetInt( eType.chacha.ToString() ) ) ; } }
	public	string	myRate		{ get { return _getStringData( eType.myRate.ToString() ) ; } }
	public	int		gold		{ get { return ( bestScore == null ? 0 : bestScore.GetInt( eType.gold.ToString() ) ) ; } }
	public	int		carDestory	{ get { return ( bestScore == null ? 0 : bestScore.GetInt( eType.carDestory.ToString() ) ) ; } }
	public	int		distance	{ get { return ( bestScore == null ? 0 : bestScore.GetInt( eType.distance.ToString() ) ) ; } }

	public	string	joinDate	{ get { return _getStringData( eType.joinDate.ToString() ) ; } }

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
