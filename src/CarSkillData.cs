/*
 * Holds one car's skills: an inventory of owned skills and equip lists indexed by slot type, each
 * entry a SkillDynamicData. The add methods skip entries whose skill index is already present and
 * bind the skill's netLinker to the owning car set by Init, so Init should run before any skill is
 * added. Attach and detach move skills in and out of the Addtion equip list only, leaving the
 * inventory as it is.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CarSkillData
{
	protected CarDynamicData m_OnwerCarData;  // 주인

	//! 스킬리스트들, enum skill-type order by ...
	protected List<SkillDynamicData>[] m_EquipSkillListArray = new List<SkillDynamicData>[3];	// 스킬 장착 목록
	protected List<SkillDynamicData> m_InventoryArray = new List<SkillDynamicData>();			// 스킬 보유 목록 
	

	public CarSkillData()
	{
		// Each list is created once here and later only cleared, never replaced, so lists returned
		// by GetEquipSkillContainer stay the live ones after Reset.
		for (int i = 0; i < m_EquipSkillListArray.Length; i++)
		{
			m_EquipSkillListArray[i] = new List<SkillDynamicData>();
		}
	}

	public void Init(CarDynamicData carData)
	{
		m_OnwerCarData = carData;
	}

	public void Reset()
	{
		for (int i = 0; i < m_EquipSkillListArray.Length; i++)
		{
			m_EquipSkillListArray[i].Clear();
		}
		// Clears every skill but keeps the owner car.
		m_InventoryArray.Clear();
	}

	//-------------------------------------------------------------------------------
	public void AddInventory(SkillDynamicData skillDynamicData)
	{
		// Duplicates are detected by skill index, not by object identity.
		if (GetInventorySkillData(skillDynamicData.index) != null)
		{
			Debug.LogWarning("failed same skill in container");
			return;
		}

		skillDynamicData.netLinker.carData	= m_OnwerCarData;
		m_InventoryArray.Add(skillDynamicData);
	}

	//-------------------------------------------------------------------------------
	public void AddOriginEquipSkill(int skillID)
	{
		// An unknown id is logged and ignored, so no origin skill is added.
		Skill.SkillData skillData = Skill.SkillDataBase.instance.GetSkillDataByIndex(skillID);
		if (skillData == null)
		{
			Debug.LogWarning("failed not found skilldata");
			return;
		}

		SkillDynamicData skillDynamicData = new SkillDynamicData();
		skillDynamicData.Build(skillData);
		AddOriginEquipSkill(skillDynamicData);
	}

	public void AddOriginEquipSkill(SkillDynamicData skillDynamicData)
	{
		// Only the Origin list is checked, so the same skill can still be in the Addtion list.
		if (HasEquipSkillData(skillDynamicData, SkillDefines.eSlotType.Origin))
		{
			Debug.LogWarning("failed same skill in equip container");
			return;
		}

		skillDynamicData.netLinker.carData	= m_OnwerCarData;
		_AddEquipSkill(skillDynamicData, SkillDefines.eSlotType.Origin);
	}

	//-------------------------------------------------------------------------------
	public void AttachEquipSkill(SkillDynamicData skillDynamicData)
	{
		// No count limit is enforced here; CarDynamicDataNetLinker checks the maximum before
		// asking the server.
		if (HasEquipSkillData(skillDynamicData, SkillDefines.eSlotType.Addtion))
		{
			Debug.LogWarning("failed same skill in equip container");
			return;
		}

		_AddEquipSkill(skillDynamicData, SkillDefines.eSlotType.Addtion);
	}

	//-------------------------------------------------------------------------------
	public void DetachEquipSkill(SkillDynamicData skillDynamicData)
	{
		// A skill that is not found by index in the Addtion list is only logged.
		if (HasEquipSkillData(skillDynamicData, SkillDefines.eSlotType.Addtion) == false)
		{
			Debug.LogWarning("failed");
			return ;
		}

		_RemoveEquipSkill(skillDynamicData, SkillDefines.eSlotType.Addtion);
	}
	
	//-------------------------------------------------------------------------------
	public bool HasEquipSkillData(SkillDynamicData skillData, SkillDefines.eSlotType slotType)
	{
		List<SkillDynamicData> skillDataContainer	= _GetEquipSkillList(slotType);
		foreach (SkillDynamicData equipSkillData in skillDataContainer)
		{
			// Matching is by skill index alone, so a different object with the same index counts
			// as present.
			if (equipSkillData.index == skillData.index)
				return true;
		}

		return false;
	}
	
	//-------------------------------------------------------------------------------
	public System.Collections.IEnumerator GetEquipSkillContainerEnumerator(SkillDefines.eSlotType slotType)
	{
		List<SkillDynamicData> skillDataContainer	= _GetEquipSkillList(slotType);
		return skillDataContainer.GetEnumerator();
	}
	
	//-------------------------------------------------------------------------------
	public List<SkillDynamicData> GetEquipSkillContainer(SkillDefines.eSlotType slotType)
	{
		// Returns the live list, so changes made by the caller alter this car's equipped skills.
		return _GetEquipSkillList(slotType);
	}
	
	//-------------------------------------------------------------------------------
	// used by rival car view
	public int GetAddtionEquipSkillCount()
	{
		// Only Addtion slots are counted; Origin skills do not count toward the limit checked in
		// RequestAttachSkill.
		List<SkillDynamicData> skillDataContainer	= _GetEquipSkillList(SkillDefines.eSlotType.Addtion);
		return skillDataContainer.Count;
	}

	//! protected --------------------------------------------------------------------
	protected void _AddEquipSkill(SkillDynamicData skillData, SkillDefines.eSlotType slotType)
	{
		// The owner is set again here so that AttachEquipSkill, which does not set it itself, also
		// binds the skill to this car.
		skillData.netLinker.carData	= m_OnwerCarData;

		List<SkillDynamicData> skillDataContainer	= _GetEquipSkillList(slotType);
		skillDataContainer.Add(skillData);
	}
	
	//-------------------------------------------------------------------------------
	protected void _RemoveEquipSkill(SkillDynamicData skillData, SkillDefines.eSlotType slotType)
	{
		List<SkillDynamicData> skillDataContainer	= _GetEquipSkillList(slotType);
		skillDataContainer.Remove(skillData);
	}
	
	//-------------------------------------------------------------------------------
	protected List<SkillDynamicData> _GetEquipSkillList(SkillDefines.eSlotType slotType)
	{
		return m_EquipSkillListArray[(int)slotType];
	}

	//! public 
	//-------------------------------------------------------------------------------
	//	inventory skill
	public SkillDynamicData GetInventorySkillData(int SkillID)
	{
		foreach (var pair in m_InventoryArray)
		{
			if (pair.index == SkillID)
				return pair ;
		}
		
		return null ;
	}
	
	public SkillDynamicData GetOriginalSkillData()
	{
		List<SkillDynamicData> skillDataContainer	= _GetEquipSkillList(SkillDefines.eSlotType.Origin);
		if (skillDataContainer.Count == 0)
			return null;
		
		// Returns the first Origin entry, or null when the car has none.
		return skillDataContainer[0];
	}
}
