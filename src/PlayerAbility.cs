using UnityEngine;

/// <summary>
/// The player's abilities for one run: Init sets the plain values, then the driver, the car's
/// skills, the equipment and the used items add to them.
/// </summary>
[System.Serializable]
public class PlayerAbility
{
	public int m_BumperCount;
	/// <summary>Charging stops at this many bumpers.</summary>
	public int m_LimitBumperCount;
	/// <summary>Seconds to charge one bumper; 0 means no charging.</summary>
	public float m_ChargeBumperDuration;
	/// <summary>Added to the max speed factor (0 keeps the car's own max speed).</summary>
	public float m_MaxSpeedFactor;
	/// <summary>Time attack: max speed factor gained per ten edge shots.</summary>
	public float m_AddMaxSpeedFactor;
	/// <summary>Multiplies crash slowdown and recovery time.</summary>
	public float m_CrashPenaltyFactor;
	public float m_FrontSensorFactor;
	public float m_HandlingFactor;
	/// <summary>Seconds of acceleration an edge shot gives.</summary>
	public float m_SlashKeepFactor;
	public float m_AccelAddFactor;
	/// <summary>Less oil used: 0.6 makes the oil last 1.6 times as long.</summary>
	public float m_OilConsumeFactor;
	public float m_MagnetLength;
	public float m_GoldGainFactor;
	/// <summary>Seconds added to nitro, magnet and shadow pickups.</summary>
	public float m_ItemKeepDuration;
	/// <summary>Seconds of nitro given once when the oil has run out.</summary>
	public float m_LastNitroDuration;
	/// <summary>Body scale for the run.</summary>
	public float m_MiniScaleFactor;
	public int m_SubOilCount;
	public int m_JewelComboDefence;
	public int m_AddTotalScoreMin;
	public int m_AddTotalScoreMax;
	public int m_AddSkillLevel;
	/// <summary>Raise the chance of each pickup kind when the item group draws one.</summary>
	public float m_ItemGetNitroRate;
	public float m_ItemGetMagnetRate;
	public float m_ItemGetBumperRate;
	public float m_ItemGetShadowRate;

	/// <summary>Bumpers that can be charged when nothing raises the limit.</summary>
	private const int ms_DefaultLimitBumperCount = 3;

	public void Init()
	{
		m_BumperCount = 0;
		m_LimitBumperCount = ms_DefaultLimitBumperCount;
		m_ChargeBumperDuration = 0f;
		m_MaxSpeedFactor = 0f;
		m_AddMaxSpeedFactor = 0f;
		m_CrashPenaltyFactor = 1f;
		m_FrontSensorFactor = 1f;
		m_HandlingFactor = 1f;
		m_SlashKeepFactor = 1f;
		m_AccelAddFactor = 0f;
		m_OilConsumeFactor = 0f;
		m_MagnetLength = 0f;
		m_GoldGainFactor = 1f;
		m_ItemKeepDuration = 0f;
		m_LastNitroDuration = 0f;
		m_MiniScaleFactor = 1f;
		m_SubOilCount = 0;
		m_JewelComboDefence = 0;
		m_AddTotalScoreMin = 0;
		m_AddTotalScoreMax = 0;
		m_AddSkillLevel = 0;
		m_ItemGetNitroRate = 0f;
		m_ItemGetMagnetRate = 0f;
		m_ItemGetBumperRate = 0f;
		m_ItemGetShadowRate = 0f;
	}

	/// <summary>Adds one skill effect at the skill's level (plus the driver's extra levels).</summary>
	public void EquipAbility(Skill.ActionResultData ard, int level)
	{
		float value = ard.GetAbilityValue(level, m_AddSkillLevel);

		switch (ard.abilityType)
		{
			case SkillDefines.eAbilityType.BumperCount: m_BumperCount += (int)value; break;
			case SkillDefines.eAbilityType.LimitBumperCount: m_LimitBumperCount += (int)value; break;
			case SkillDefines.eAbilityType.ChargeBumperDuration: m_ChargeBumperDuration += value; break;
			case SkillDefines.eAbilityType.MaxSpeedFactor: m_MaxSpeedFactor += value; break;
			case SkillDefines.eAbilityType.CrashPenaltyFactor: m_CrashPenaltyFactor -= value; break;
			case SkillDefines.eAbilityType.FrontSensorFactor: m_FrontSensorFactor += value; break;
			case SkillDefines.eAbilityType.HandlingFactor: m_HandlingFactor += value; break;
			case SkillDefines.eAbilityType.SlashKeepFactor: m_SlashKeepFactor += value; break;
			case SkillDefines.eAbilityType.AccelAddFactor: m_AccelAddFactor += value; break;
			case SkillDefines.eAbilityType.OilConsumeFactor: m_OilConsumeFactor += value; break;
			case SkillDefines.eAbilityType.MagnetLength: m_MagnetLength += value; break;
			case SkillDefines.eAbilityType.GoldGainFactor: m_GoldGainFactor += value; break;
			case SkillDefines.eAbilityType.ItemKeepDuration: m_ItemKeepDuration += value; break;
			case SkillDefines.eAbilityType.LastNitroDuration: m_LastNitroDuration += value; break;
			case SkillDefines.eAbilityType.MiniScaleFactor: m_MiniScaleFactor -= value; break;
			case SkillDefines.eAbilityType.SubOilCount: m_SubOilCount += (int)value; break;
			case SkillDefines.eAbilityType.JewelComboDefence: m_JewelComboDefence += (int)value; break;
			case SkillDefines.eAbilityType.ItemGetNitroRate: m_ItemGetNitroRate += value; break;
			case SkillDefines.eAbilityType.ItemGetMagnetRate: m_ItemGetMagnetRate += value; break;
			case SkillDefines.eAbilityType.ItemGetBumperRate: m_ItemGetBumperRate += value; break;
			case SkillDefines.eAbilityType.ItemGetShadowRate: m_ItemGetShadowRate += value; break;
		}
	}
}
