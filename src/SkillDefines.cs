using UnityEngine;

// 스킬 정의
public class SkillDefines
{
	/// <summary>
	/// Number of Addtion skills a car can have equipped at once.
	/// </summary>
	public static int ms_AddtionSkillMaxCount = 2;

	// 스킬 효과 타입
	public enum eAbilityType
	{
		MaxSpeedFactor = 0,
		AccelAddFactor,
		HandlingFactor,
		OilConsumeFactor,
		SubOilCount,
		MagnetLength,
		GoldGainFactor,
		CrashPenaltyFactor,
		FrontSensorFactor,
		MiniScaleFactor,
		BumperCount,
		LimitBumperCount,
		ChargeBumperDuration,
		LastNitroDuration,
		SlashKeepFactor,
		ItemKeepDuration,
		ItemGetNitroRate,
		ItemGetMagnetRate,
		ItemGetBumperRate,
		ItemGetShadowRate,
		JewelComboDefence,

		MaxCount,
	}

	// 스킬 슬롯 (차량 고유 스킬, 추가 장착 스킬)
	public enum eSlotType
	{
		Origin = 0,
		Addtion,

		MaxCount,
	}

	// 스킬 가치 표시 방식
	public enum eUnitType
	{
		None = 0,
		Rate,
		Second,
		Count,

		MaxCount,
	}

	public class StrToEnum
	{
		/// <summary>
		/// Names must match exactly; null, empty or unknown names give MaxCount.
		/// </summary>
		public static eAbilityType GetAbilityType(string str)
		{
			if (str == null || str == string.Empty)
				return eAbilityType.MaxCount;

			for (int i = 0; i < (int)eAbilityType.MaxCount; i++)
			{
				if (((eAbilityType)i).ToString() == str)
					return (eAbilityType)i;
			}
			return eAbilityType.MaxCount;
		}

		public static eSlotType GetSlotType(string str)
		{
			if (str == null || str == string.Empty)
				return eSlotType.MaxCount;

			for (int i = 0; i < (int)eSlotType.MaxCount; i++)
			{
				if (((eSlotType)i).ToString() == str)
					return (eSlotType)i;
			}
			return eSlotType.MaxCount;
		}

		/// <summary>
		/// Null or empty gives None, but any other unknown name gives MaxCount.
		/// </summary>
		public static eUnitType GetUnitType(string str)
		{
			if (str == null || str == string.Empty)
				return eUnitType.None;

			for (int i = 0; i < (int)eUnitType.MaxCount; i++)
			{
				if (((eUnitType)i).ToString() == str)
					return (eUnitType)i;
			}
			return eUnitType.MaxCount;
		}
	}
}
