/*
 * Shows a car's name, its original skill, the skills in its Addtion slots and the skills on sale,
 * and sends buy, attach and detach requests through the car's netLinker. Only one popup exists at
 * a time: Create releases any earlier one, stores the car data and result handle, subscribes three
 * result handlers and fills the labels. The handlers redraw with UpdateUI, so the labels change
 * when an answer arrives, not when a button is pressed. OnExit reports Done, then unsubscribes the
 * handlers and destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The skills of a car's top (X) class: its original skill and the added skills in their slots.
/// The skills on sale (buySkillIndex, by skill index) are bought for the car and put on; an added
/// skill can be taken off; the car's net linker reports the server's answer. Closing reports Done.
/// </summary>
public class XClassPop : PopupBase
{
	public UILabel carNameLabel;
	public UILabel originSkillLabel;
	public UILabel[] skillLabels;
	public UILabel[] buyLabels;
	public int[] buySkillIndex;

	private static XClassPop ms_Instance = null;

	protected CarDynamicData m_CarData;

	public static XClassPop Create(CarDynamicData carData, PopupStd.ResultHandle resultHandle)
	{
		// Releasing first takes the earlier popup's handlers off its own car's netLinker, so a
		// second Create never leaves two popups listening.
		ReleaseObject();

		GameObject obj = Instantiate(Resources.Load("UI/Prefabs/XClassPop")) as GameObject;
		GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
		// With no object tagged Popup, the popup stays at the scene root with the prefab's own
		// transform.
		if (popupRoot != null)
		{
			obj.transform.parent = popupRoot.transform;
			obj.transform.localPosition = new Vector3(0f, 0f, -50f);
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
		}

		ms_Instance = obj.GetComponent<XClassPop>();
		ms_Instance.m_ResultHandle = resultHandle;
		ms_Instance.m_CarData = carData;
		// Each handler added here must be removed in ReleaseObject through the same car data, or
		// the destroyed popup's methods stay on these events.
		carData.netLinker.Event_DetachSkill += ms_Instance.OnDetachSkillResult;
		carData.netLinker.Event_BuySkill += ms_Instance.OnBuySkillResult;
		carData.netLinker.Event_AttachSkill += ms_Instance.OnAttachSkillResult;
		ms_Instance.UpdateUI();
		return ms_Instance;
	}

	public static void ReleaseObject()
	{
		if (ms_Instance == null)
		{
			return;
		}
		ms_Instance.m_CarData.netLinker.Event_DetachSkill -= ms_Instance.OnDetachSkillResult;
		ms_Instance.m_CarData.netLinker.Event_BuySkill -= ms_Instance.OnBuySkillResult;
		ms_Instance.m_CarData.netLinker.Event_AttachSkill -= ms_Instance.OnAttachSkillResult;
		DestroyImmediate(ms_Instance.gameObject);
		ms_Instance = null;
	}

	static string SkillName(SkillDynamicData skill)
	{
		return Localization.instance.Get(skill.staticData.nameCode + "_NoneLv");
	}

	void UpdateUI()
	{
		carNameLabel.text = Localization.instance.Get(m_CarData.carNameCode);

		SkillDynamicData origin = m_CarData.skillData.GetOriginalSkillData();
		originSkillLabel.text = (origin == null) ? string.Empty : SkillName(origin);

		List<SkillDynamicData> addtion = m_CarData.skillData.GetEquipSkillContainer(SkillDefines.eSlotType.Addtion);
		for (int i = 0; i < skillLabels.Length; ++i)
		{
			// One label per slot: with three labels and two added skills, the third label is
			// cleared; a skill at level 3 shows as its name followed by " Lv.3".
			skillLabels[i].text = (i < addtion.Count) ? string.Format("{0} Lv.{1}", SkillName(addtion[i]), addtion[i].level) : string.Empty;
		}

		// A skill on sale that the car has bought shows its level.
		for (int i = 0; i < buyLabels.Length && i < buySkillIndex.Length; ++i)
		{
			// The loop stops at the shorter array, so with two labels and three sale indices the
			// third skill is not shown.
			SkillDynamicData owned = m_CarData.skillData.GetInventorySkillData(buySkillIndex[i]);
			Skill.SkillData skill = Skill.SkillDataBase.instance.GetSkillDataByIndex(buySkillIndex[i]);
			buyLabels[i].text = Localization.instance.Get(skill.nameCode + "_NoneLv") + ((owned == null) ? string.Empty : " Lv." + owned.level);
		}
	}

	void BuySkill(int item)
	{
		if (item < buySkillIndex.Length)
		{
			m_CarData.netLinker.RequestBuySkill(Skill.SkillDataBase.instance.GetSkillDataByIndex(buySkillIndex[item]));
		}
	}

	void AttachSkill(int item)
	{
		// Attaching is offered only for a skill on sale that the car already owns; an unbought or
		// out-of-range entry sends nothing.
		SkillDynamicData owned = (item < buySkillIndex.Length) ? m_CarData.skillData.GetInventorySkillData(buySkillIndex[item]) : null;
		if (owned != null)
		{
			m_CarData.netLinker.RequestAttachSkill(owned);
		}
	}

	void OnBuySkill_1() { BuySkill(0); }
	void OnBuySkill_2() { BuySkill(1); }
	void OnAttachSkill_1() { AttachSkill(0); }
	void OnAttachSkill_2() { AttachSkill(1); }

	// The net processor has told a refusal already.
	void OnBuySkillResult(DataNetLinkerResult result, Skill.SkillData skillData)
	{
		UpdateUI();
	}

	void OnAttachSkillResult(DataNetLinkerResult result, SkillDynamicData skillDynamicData)
	{
		UpdateUI();
	}

	void DetachSkill(int slot)
	{
		List<SkillDynamicData> addtion = m_CarData.skillData.GetEquipSkillContainer(SkillDefines.eSlotType.Addtion);
		// slot indexes the current Addtion list, so with one added skill the second and third
		// detach buttons send nothing.
		if (slot < addtion.Count)
		{
			m_CarData.netLinker.RequestDetachSkill(addtion[slot]);
		}
	}

	void OnDetachSkill_1() { DetachSkill(0); }
	void OnDetachSkill_2() { DetachSkill(1); }
	void OnDetachSkill_3() { DetachSkill(2); }

	void OnDetachSkillResult(DataNetLinkerResult result, SkillDynamicData skillDynamicData)
	{
		// A failed detach opens a Done popup with the error code, while buy and attach results
		// only redraw.
		if (!result.isSuccess)
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
		}
		UpdateUI();
	}

	void OnExit()
	{
		// The result is sent before ReleaseObject, since the release destroys this object and
		// clears ms_Instance.
		SendResult(PopupResult.eResultType.Done);
		ReleaseObject();
	}
}
