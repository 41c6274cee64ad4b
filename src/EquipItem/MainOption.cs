/*
 * Holds one main equipment option read from a row of equipment data: Build copies the row's fields
 * from a JSON object and checks the option type, then the getters expose those fields and
 * GetOptionVal scales the value by reinforce level.
 */
using UnityEngine;

namespace EquipItem
{
	/// <summary>
	/// The main effect of an equipment item; its value grows with the item's reinforce level.
	/// </summary>
	public class MainOption
	{
		public bool Build(JSONObject jsObject)
		{
			m_Index = jsObject.GetInt("Index");
			m_MainOptionType = EquipItemDefines.StrToEnum.GetMainOptionType(jsObject.GetString("MainOptionType"));
			m_SkillType = EquipItemDefines.StrToEnum.GetSkillType(jsObject.GetString("SkillType"));
			m_UnitType = EquipItemDefines.StrToEnum.GetUnitType(jsObject.GetString("UnitType"));
			m_BaseVal = jsObject.GetInt("BaseVal");
			m_LvVal = jsObject.GetInt("LvVal");
			m_DurationVal = jsObject.GetInt("DurationVal");

			// MAX_COUNT is also the field's default, so a type that resolves to it counts as not
			// set and is rejected; by this point the other fields are already assigned and none of
			// them are checked.
			if (m_MainOptionType == EquipItemDefines.eMainOptionType.MAX_COUNT)
			{
				Debug.LogError("Invalid EquipItemDB MainOptionType");
				return false;
			}

			return true;
		}

		public int GetOptionVal(int reinforceLV)
		{
			// The value grows linearly: with BaseVal 10 and LvVal 3, level 0 gives 10 and level 4
			// gives 10 + 3 × 4 = 22.
			return m_BaseVal + (m_LvVal * reinforceLV);
		}

		public int Index { get { return m_Index; } }
		public EquipItemDefines.eMainOptionType mainOptionType { get { return m_MainOptionType; } }
		public EquipItemDefines.eSkillType skillType { get { return m_SkillType; } }
		public EquipItemDefines.eUnitType unitType { get { return m_UnitType; } }
		public int DurationVal { get { return m_DurationVal; } }

		/// <summary>
		/// Localization key of the option text, which takes the value as {0}.
		/// </summary>
		public string Description { get { return EquipItemDefines.GetMainOptionDescriptionCode(m_MainOptionType); } }

		protected int m_Index;
		protected EquipItemDefines.eMainOptionType m_MainOptionType = EquipItemDefines.eMainOptionType.MAX_COUNT;
		protected EquipItemDefines.eSkillType m_SkillType = EquipItemDefines.eSkillType.MaxCount;
		protected EquipItemDefines.eUnitType m_UnitType = EquipItemDefines.eUnitType.None;
		protected int m_BaseVal;
		protected int m_LvVal;
		protected int m_DurationVal;
	}
}
