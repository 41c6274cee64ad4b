/*
 * Reads one skill effect from JSON: the ability and unit types converted from strings, and three
 * factors that GetAbilityValue combines with the skill level.
 */
using UnityEngine;

namespace Skill
{
	public class ActionResultData
	{
		protected SkillDefines.eAbilityType m_eAbilityType; // 스킬 효과 타입 
		protected float m_ValueTotalFactor; // TotalFactor
		protected float m_ValueBase;  // 베이스 값 
		protected float m_ValueLvFactor; // LvFactor 값 
		protected SkillDefines.eUnitType m_UnitType; // 스킬 가치 표시 방식 
		
		public bool Build(JSONObject jsObject)
		{	
			string tempStr = string.Empty;
			
			tempStr = jsObject.GetString("AbilityType");
			m_eAbilityType = SkillDefines.StrToEnum.GetAbilityType(tempStr);
			
			m_ValueTotalFactor = jsObject.GetFloat("va_TotalFactor");
			
			m_ValueBase = jsObject.GetFloat("va_Base");
			
			m_ValueLvFactor = jsObject.GetFloat("va_LvFactor");
			
			tempStr = jsObject.GetString("UnitType");
			m_UnitType = SkillDefines.StrToEnum.GetUnitType(tempStr);
			
			return true;
		}

		// 속성 
		public SkillDefines.eAbilityType abilityType
		{
			get{return m_eAbilityType;}		
		}

		public float valueTotalFactor
		{
			get{return m_ValueTotalFactor;}
		}

		public float valueBase
		{
			get{return m_ValueBase;}
		}

		public float valueLvFactor
		{
			get{return m_ValueLvFactor;}
		}
		
		public SkillDefines.eUnitType UnitType
		{
			get{return m_UnitType;}
		}
		
		// 스킬 레벨에 따른 Value Calc 
		public float GetAbilityValue(int Level, int AddSkillLevel)
		{
			// The level is capped at m_MaxSkillLevel before AddSkillLevel is added, so the bonus
			// can push past the cap. With TotalFactor 2, Base 10, LvFactor 1.5, Level 12, a max of
			// 10 and a bonus of 2, the result is 2 * (10 + 12 * 1.5) = 56.
			Level = Mathf.Min(Level, SkillDataBase.instance.m_MaxSkillLevel);

			return (m_ValueTotalFactor * (m_ValueBase + (((float)Level + (float)AddSkillLevel) * m_ValueLvFactor)));			
		}		
	}
}
