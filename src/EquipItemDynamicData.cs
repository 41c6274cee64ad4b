using UnityEngine;

/// <summary>
/// An equipment item the player owns: the static table row plus the server's key, grade,
/// reinforce level and sub options.
/// </summary>
public class EquipItemDynamicData
{
	/// <summary>
	/// The item's sub options, one per option slot; an empty slot holds null.
	/// </summary>
	public class SubOptionData
	{
		/// <summary>
		/// Fills the first empty slot. An index the table does not hold (0 means none) and an
		/// option when both slots are full are ignored.
		/// </summary>
		public void AddSubOption(int subOptionIndex)
		{
			EquipItem.SubOption subOption = EquipItem.EquipItemDataBase.instance.GetSubOptionByIndex(subOptionIndex);
			if (subOption == null)
			{
				return;
			}

			for (int i = 0; i < m_SubOptionArray.Length; i++)
			{
				if (m_SubOptionArray[i] == null)
				{
					m_SubOptionArray[i] = subOption;
					return;
				}
			}
		}

		public EquipItem.SubOption GetSubOption(EquipItemDefines.eOptionCount optionCount)
		{
			return m_SubOptionArray[(int)optionCount];
		}

		/// <summary>
		/// Localization key of the option text, or an empty string for an empty slot.
		/// </summary>
		public string GetSubOptionDesc(EquipItemDefines.eOptionCount optionCount)
		{
			EquipItem.SubOption subOption = GetSubOption(optionCount);
			if (subOption == null)
			{
				return string.Empty;
			}
			return subOption.description;
		}

		protected EquipItem.SubOption[] m_SubOptionArray = new EquipItem.SubOption[(int)EquipItemDefines.eOptionCount.MAX_COUNT];
	}

	public void Build(EquipItem.EquipItemData StaticData)
	{
		m_StaticData = StaticData;
		m_ReinforceLV = 0;
		m_SubOptionData = new SubOptionData();
	}

	public int GetMainOptionValue()
	{
		return m_StaticData.mainOption.GetOptionVal(m_ReinforceLV);
	}

	/// <summary>
	/// The main option value with its localized unit, for the option text's {0}.
	/// </summary>
	public string GetMainOptionValueDesc()
	{
		return _GetValueDesc(GetMainOptionValue(), m_StaticData.mainOption.unitType);
	}

	public string GetOptionVal_Desc_1()
	{
		return _GetSubOptionValueDesc(EquipItemDefines.eOptionCount.Option_1);
	}

	public string GetOptionVal_Desc_2()
	{
		return _GetSubOptionValueDesc(EquipItemDefines.eOptionCount.Option_2);
	}

	protected string _GetSubOptionValueDesc(EquipItemDefines.eOptionCount optionCount)
	{
		EquipItem.SubOption subOption = m_SubOptionData.GetSubOption(optionCount);
		if (subOption == null)
		{
			return string.Empty;
		}
		return _GetValueDesc(subOption.GetOptionVal(m_ReinforceLV), subOption.unitType);
	}

	/// <summary>
	/// A value with no unit is shown bare.
	/// </summary>
	protected string _GetValueDesc(int value, EquipItemDefines.eUnitType unitType)
	{
		if (unitType == EquipItemDefines.eUnitType.None || unitType == EquipItemDefines.eUnitType.MaxCount)
		{
			return value.ToString();
		}
		return value.ToString() + Localization.instance.Get(EquipItemDefines.GetUnitCode(unitType));
	}

	public string SID
	{
		get { return m_SID; }
		set { m_SID = value; }
	}

	public EquipItem.EquipItemData staticData
	{
		get { return m_StaticData; }
	}

	public EquipItemDefines.eItemGrade itemGrade
	{
		get { return m_ItemGrade; }
		set { m_ItemGrade = value; }
	}

	public int reinforceLV
	{
		get { return m_ReinforceLV; }
		set { m_ReinforceLV = value; }
	}

	/// <summary>
	/// Set while the item is chosen as the material of a reinforcement.
	/// </summary>
	public bool isReinforceequip
	{
		get { return m_IsReinforceequip; }
		set { m_IsReinforceequip = value; }
	}

	public SubOptionData subOptionData
	{
		get { return m_SubOptionData; }
	}

	protected string m_SID = string.Empty;
	protected EquipItem.EquipItemData m_StaticData = null;
	protected EquipItemDefines.eItemGrade m_ItemGrade = EquipItemDefines.eItemGrade.NONE;
	protected int m_ReinforceLV = 0;
	protected bool m_IsReinforceequip = false;
	protected SubOptionData m_SubOptionData = new SubOptionData();
}
