using UnityEngine;
using System.Collections;

/// <summary>
/// The driver's equipment slots: the item in each slot and the slot an equip goes into. Slot info
/// is read again from the server after an equip or a driver change.
/// </summary>
public class EquipItemSlotUI : MonoBehaviour
{
	public UILabel[] slotLabels;
	public GameObject[] selectMarks;

	protected EquipSlotDefines.eSlotType m_SelecedSlot = EquipSlotDefines.eSlotType.Slot_sub1;

	public EquipSlotDefines.eSlotType selecedSlot
	{
		get { return m_SelecedSlot; }
		set { m_SelecedSlot = value; }
	}

	public void OnActive()
	{
		UpdateUI();
	}

	public void SendSlotInfo()
	{
		StartCoroutine(_SendSlotInfo(CRSystem.instance.GetBestDriverServerIndex()));
	}

	/// <summary>
	/// A failed request keeps the slots as they were.
	/// </summary>
	public IEnumerator _SendSlotInfo(int driverNo)
	{
		Loading.Create("_SendSlotInfo");

		NetQuery.SlotInfo query = new NetQuery.SlotInfo();
		query.Build(driverNo);
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));

		if (dispatcherResult.isSuccess)
		{
			CRSystem.instance.UpdateDriverSlotInfo(dispatcherResult.GetReciveData<NetRecive.SlotInfo>());
		}
		Loading.ReleaseObject();

		UpdateUI();
	}

	public void SetEquipItemUI(EquipItemDynamicData itemData, EquipSlotDefines.eSlotType slotType)
	{
		int slot = (int)slotType;
		if (slot < slotLabels.Length)
		{
			slotLabels[slot].text = (itemData == null) ? string.Empty : Localization.instance.Get(itemData.staticData.itemName) + " +" + itemData.reinforceLV;
		}
	}

	public void SetSelectSlot(EquipSlotDefines.eSlotType slotType)
	{
		m_SelecedSlot = slotType;
		for (int i = 0; i < selectMarks.Length; ++i)
		{
			NGUITools.SetActive(selectMarks[i], i == (int)m_SelecedSlot);
		}
	}

	void OnSlot_1()
	{
		SetSelectSlot(EquipSlotDefines.eSlotType.Slot_sub1);
	}

	/// <summary>
	/// The second slot is bought for trophies before it can be chosen.
	/// </summary>
	void OnSlot_2()
	{
		if (PlayerDataBase.instance.GetSlotState(EquipSlotDefines.eSlotType.Slot_sub2) == EquipSlotDefines.eSlotState.Lock)
		{
			PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "_BuySlotOk", null, "UnlockSlotQuestion");
			return;
		}
		SetSelectSlot(EquipSlotDefines.eSlotType.Slot_sub2);
	}

	void _BuySlotOk()
	{
		StartCoroutine(_SendBuySlot(EquipSlotDefines.eSlotType.Slot_sub2));
	}

	/// <summary>
	/// A bought slot becomes the selected one once the slots are read again.
	/// </summary>
	IEnumerator _SendBuySlot(EquipSlotDefines.eSlotType slotType)
	{
		Loading.Create("_SendBuySlot");

		NetQuery.BuyEquipSlot query = new NetQuery.BuyEquipSlot();
		query.Build(CRSystem.instance.GetBestDriverServerIndex(), (int)slotType);
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));
		Loading.ReleaseObject();

		if (!dispatcherResult.isSuccess)
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, dispatcherResult.errorCode);
			yield break;
		}

		PlayerDataBase.instance.trophyCount = dispatcherResult.GetReciveData<NetRecive.BuyEquipSlot>().remainTrophyCnt;
		m_SelecedSlot = slotType;
		yield return StartCoroutine(_SendSlotInfo(CRSystem.instance.GetBestDriverServerIndex()));
	}

	void UpdateUI()
	{
		for (int i = 0; i < (int)EquipSlotDefines.eSlotType.MaxCount; ++i)
		{
			SetEquipItemUI(PlayerDataBase.instance.equipitemslot[i], (EquipSlotDefines.eSlotType)i);
		}
		SetSelectSlot(m_SelecedSlot);
	}
}
