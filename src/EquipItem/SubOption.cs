using UnityEngine;

namespace EquipItem
{
	/// <summary>
	/// One extra effect an equipment item may carry; the server names it by index.
	/// </summary>
	public class SubOption
	{
		public bool Build(JSONObject jsObject)
		{
			m_Index = jsObject.GetInt("Index");
			m_SubOptionType = EquipItemDefines.StrToEnum.GetSubOptionType(jsObject.GetString("SubOptionType"));
			m_UnitType = EquipItemDefines.StrToEnum.GetUnitType(jsObject.GetString("UnitType"));
			m_Description = jsObject.GetString("Description");
			m_BaseVal = jsObject.GetInt("BaseVal");
			m_LvVal = jsObject.GetInt("LvVal");

			if (m_SubOptionType == EquipItemDefines.eSubOptionType.MAX_COUNT)
			{
				Debug.LogError("Invalid EquipItemDB SubOptionType");
				return false;
			}

			return true;
		}

		/// <summary>
		/// The value at a reinforce level: the base plus one step per level.
		/// </summary>
		public int GetOptionVal(int reinforceLV)
		{
			return m_BaseVal + (m_LvVal * reinforceLV);
		}

		public int index { get { return m_Index; } }
		public EquipItemDefines.eSubOptionType subOptionType { get { return m_SubOptionType; } }
		public EquipItemDefines.eUnitType unitType { get { return m_UnitType; } }

		/// <summary>
		/// Localization key of the option text, which takes the value as {0}.
		/// </summary>
		public string description { get { return m_Description; } }

		protected int m_Index;
		protected EquipItemDefines.eSubOptionType m_SubOptionType = EquipItemDefines.eSubOptionType.MAX_COUNT;
		protected EquipItemDefines.eUnitType m_UnitType = EquipItemDefines.eUnitType.None;
		protected string m_Description = string.Empty;
		protected int m_BaseVal;
		protected int m_LvVal;
	}
}
