/*
 * Front end for one car's skill purchase, equip and unequip requests. It holds the car set by Init
 * and runs local checks. Each accepted request goes to a fresh CarDynamicDataNetProcessor, which
 * later reports back through the SendEvent methods. Each SendEvent method raises the matching
 * event, so callers subscribe to Event_BuySkill, Event_AttachSkill or Event_DetachSkill before
 * making a request. Init must run first, since the attach check and the processor both read
 * carDynamicData.
 */
using UnityEngine;
using NetQuery; 
using NetRecive; 

public class CarDynamicDataNetLinker
{
	/// <summary>
	/// The buy event carries the static skill data, while the attach and detach events carry the
	/// per-car SkillDynamicData.
	/// </summary>
	public delegate void EventHandle_BuySkill(DataNetLinkerResult result, Skill.SkillData skillDynamicData);
	public event EventHandle_BuySkill Event_BuySkill;
	
	public delegate void EventHandle_AttachSkill(DataNetLinkerResult result, SkillDynamicData skillDynamicData);
	public event EventHandle_AttachSkill Event_AttachSkill;

	public delegate void EventHandle_DetachSkill(DataNetLinkerResult result, SkillDynamicData skillDynamicData);
	public event EventHandle_DetachSkill Event_DetachSkill;
	
	//! variable------------------------------------------------------------------------------
	protected CarDynamicData				m_CarData;

	//! init
	//-------------------------------------------------------------------------
	public CarDynamicDataNetLinker()
	{
	}

	public void Init(CarDynamicData carData)
	{
		// Every request path reaches the car through carDynamicData, so a linker used before Init
		// has no car to work on.
		m_CarData				= carData;
	}

	//! data request
	//-------------------------------------------------------------------------
	//	buy skill
	public void RequestBuySkill(Skill.SkillData skillData)
	{
		// Each request gets a new processor object, which destroys itself when its coroutine ends,
		// so overlapping requests share no processor state.
		CarDynamicDataNetProcessor netProcessor = CarDynamicDataNetProcessor.MakeInstance();
		netProcessor.RequestBuySkill(this, skillData);
	}

	//-------------------------------------------------------------------------
	//	attach skill
	public void RequestAttachSkill(SkillDynamicData skillDynamicData)
	{
		CarSkillData skillData	= carDynamicData.skillData;
		// The addition slot count is checked here because CarSkillData.AttachEquipSkill does not
		// check it. For example, with a maximum of 3 and 3 skills already attached, no request is
		// sent.
		if (skillData.GetAddtionEquipSkillCount() >= SkillDefines.ms_AddtionSkillMaxCount)
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "SKILL_NOT_EMPITY_SLOT");
			// This failure event fires synchronously, before RequestAttachSkill returns, whereas
			// server results arrive later from the processor's coroutine.
			SendEventAttachSkill(DataNetLinkerResult.Make(false, "SKILL_NOT_EMPITY_SLOT"), skillDynamicData);
			return;
		}
		
		CarDynamicDataNetProcessor netProcessor = CarDynamicDataNetProcessor.MakeInstance();
		netProcessor.RequestAttachSkill(this, skillDynamicData);
	}

	//-------------------------------------------------------------------------
	//	detach skill
	public void RequestDetachSkill(SkillDynamicData skillDynamicData)
	{
		// Skills in the Origin slot are refused without a server call, and listeners get a failed
		// result with the code ER_XXXX.
		if (skillDynamicData.staticData.slotType == SkillDefines.eSlotType.Origin)
		{	// origin is unable to detach
			Debug.LogError("call error");
			SendEventDetachSkill(DataNetLinkerResult.Make(false, "ER_XXXX"), skillDynamicData);
			return;
		}
		
		CarDynamicDataNetProcessor netProcessor = CarDynamicDataNetProcessor.MakeInstance();
		netProcessor.RequestDetachSkill(this, skillDynamicData);
	}

	//! data recive callback
	//-------------------------------------------------------------------------
	//	which use event delegate
	//	buy skill
	public void	SendEventBuySkill(DataNetLinkerResult	result, Skill.SkillData skillData)
	{
		//! send event callback
		if (this.Event_BuySkill != null)
			this.Event_BuySkill(result, skillData);
	}

	//-------------------------------------------------------------------------
	//	attach skill
	public void	SendEventAttachSkill(DataNetLinkerResult	result, SkillDynamicData skillDynamicData)
	{
		//! send event callback
		if (this.Event_AttachSkill != null)
			this.Event_AttachSkill(result, skillDynamicData);
	}

	//-------------------------------------------------------------------------
	//	detach skill
	public void	SendEventDetachSkill(DataNetLinkerResult	result, SkillDynamicData skillDynamicData)
	{
		//! send event callback
		if (this.Event_DetachSkill != null)
			this.Event_DetachSkill(result, skillDynamicData);
	}

	#region properties
	//-------------------------------------------------------------------------
	public CarDynamicData carDynamicData
	{ get { return m_CarData; } }
	#endregion
}
