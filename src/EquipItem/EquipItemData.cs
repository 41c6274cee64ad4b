using UnityEngine;

namespace EquipItem
{
	/// <summary>
	/// One row of the equipment table: its name, icon and main option.
	/// </summary>
	public class EquipItemData
	{
		/// <summary>
		/// Fails when the row names a main option the table does not hold.
		/// </summary>
		public bool Build(JSONObject jsObject, EquipItemDataBase dataBase)
		{
			m_Index = jsObject.GetInt("Index");
			m_ItemName = jsObject.GetString("ItemName");
			m_IconFileName = jsObject.GetString("IconFileName");
			m_MainOption = dataBase.GetMainOptionByIndex(jsObject.GetInt("MainOption"));

			if (m_MainOption == null)
			{
				Debug.LogError("Invalid EquipItemDB MainOption : " + m_Index);
				return false;
			}

			return true;
		}

		public int index { get { return m_Index; } }

		/// <summary>
		/// Localization key of the item name; the slot reply may replace it.
		/// </summary>
		public string itemName
		{
			get { return m_ItemName; }
			set { m_ItemName = value; }
		}

		public string iconFileName { get { return m_IconFileName; } }
		public MainOption mainOption { get { return m_MainOption; } }

		protected int m_Index;
		protected string m_ItemName;
		protected string m_IconFileName;
		protected MainOption m_MainOption;
	}
}
