using UnityEngine;

namespace Skill
{
	/// <summary>
	/// One row of the skill table: its names, slot, price currency and the effects it applies.
	/// </summary>
	public class SkillData
	{
		public bool Build(JSONObject jsObject)
		{
			m_Index = jsObject.GetInt("Index");
			m_NameCode = jsObject.GetString("NameCode");
			m_IconFileName = jsObject.GetString("IconFileName");

			m_SlotType = SkillDefines.StrToEnum.GetSlotType(jsObject.GetString("SlotType"));

			// Only "Trophy" marks a trophy price; anything else is bought with gold.
			if (jsObject.GetString("BuyCostType") == eSkillBuyCostType.Trophy.ToString())
			{
				m_BuyCostType = eSkillBuyCostType.Trophy;
			}
			else
			{
				m_BuyCostType = eSkillBuyCostType.Gold;
			}

			return m_ActionData.Build(jsObject.GetJSONObject("ActionData"));
		}

		// 속성
		public int index
		{
			get{return m_Index;}
		}

		public string nameCode
		{
			get{return m_NameCode;}
		}

		public string iconFileName
		{
			get{return m_IconFileName;}
		}

		public SkillDefines.eSlotType slotType
		{
			get{return m_SlotType;}
		}

		public eSkillBuyCostType buyCostType
		{
			get{return m_BuyCostType;}
		}

		public ActionData actionData
		{
			get{return m_ActionData;}
		}

		protected int m_Index;
		protected string m_NameCode;
		protected string m_IconFileName;
		protected SkillDefines.eSlotType m_SlotType = SkillDefines.eSlotType.MaxCount;
		protected eSkillBuyCostType m_BuyCostType = eSkillBuyCostType.Gold;
		protected ActionData m_ActionData = new ActionData();
	}
}
