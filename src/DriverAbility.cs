using UnityEngine;

/// <summary>
/// What a driver adds to the player's run; Player applies it when the race starts.
/// </summary>
public class DriverAbility
{
	// 보조 오일 종류
	public enum OilType
	{
		None = 0,
		SubOil,
		SubOilEx,
	}

	public bool Build(JSONObject jsObject)
	{
		magnetLength = jsObject.GetFloat("MagnetLength");
		crashPenaltyFactor = jsObject.GetFloat("CrashPenaltyFactor");
		subOilCount = jsObject.GetInt("SubOilCount");
		subOilType = jsObject.GetInt("SubOilType");
		limitBumperCount = jsObject.GetInt("LimitBumperCount");
		bumperCount = jsObject.GetInt("BumperCount");
		addTotalScoreMin = jsObject.GetInt("AddTotalScoreMin");
		addTotalScoreMax = jsObject.GetInt("AddTotalScoreMax");
		goldGainFactor = jsObject.GetInt("GoldGainFactor");
		addSkillLevel = jsObject.GetInt("AddSkillLevel");

		return true;
	}

	public float magnetLength;
	public float crashPenaltyFactor;
	public int subOilCount;
	public int subOilType;		// OilType
	public int limitBumperCount;
	public int bumperCount;
	public int addTotalScoreMin;
	public int addTotalScoreMax;
	public int goldGainFactor;
	public int addSkillLevel;
}
