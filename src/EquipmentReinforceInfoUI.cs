using UnityEngine;

/// <summary>
/// The reinforce panel of the equipment page: a base item and a material item are registered from
/// the item list, then reinforced on the server through ReinforceResultPopup. Items taken off the
/// panel go back to the list.
/// </summary>
public class EquipmentReinforceInfoUI : MonoBehaviour
{
	public enum eSelectSlot
	{
		eBaseItem = 0,
		eMaterialItem,

		MaxCount,
	}

	public UILabel[] slotLabels;
	public GameObject[] selectMarks;

	protected EquipItemDynamicData[] m_SlotItems = new EquipItemDynamicData[(int)eSelectSlot.MaxCount];
	protected eSelectSlot m_CurrSelectedSlot = eSelectSlot.eBaseItem;
	protected PopupStd.ResultHandle m_ReinforceResultHandle;

	void Awake()
	{
		m_ReinforceResultHandle = OnReinforceResult;
	}

	public eSelectSlot currselectedSlot
	{
		get { return m_CurrSelectedSlot; }
	}

	public EquipItemDynamicData GetItemBySlot(eSelectSlot slot)
	{
		return m_SlotItems[(int)slot];
	}

	public EquipItemDynamicData GetItemByCurrSlot()
	{
		return GetItemBySlot(m_CurrSelectedSlot);
	}

	/// <summary>
	/// Puts the item in the selected slot; a new base item moves the selection on to an empty
	/// material slot.
	/// </summary>
	public void SetItemEquip(EquipItemDynamicData itemData)
	{
		m_SlotItems[(int)m_CurrSelectedSlot] = itemData;
		if (m_CurrSelectedSlot == eSelectSlot.eBaseItem && m_SlotItems[(int)eSelectSlot.eMaterialItem] == null)
		{
			m_CurrSelectedSlot = eSelectSlot.eMaterialItem;
		}
		UpdateUI();
	}

	public void OnActive()
	{
		m_CurrSelectedSlot = eSelectSlot.eBaseItem;
		UpdateUI();
	}

	public void OnDeactive()
	{
		EquipItemList itemList = FindObjectOfType(typeof(EquipItemList)) as EquipItemList;
		for (int i = 0; i < m_SlotItems.Length; ++i)
		{
			if (m_SlotItems[i] != null && itemList != null)
			{
				itemList.AddEquipItemData(m_SlotItems[i].SID);
			}
			m_SlotItems[i] = null;
		}
	}

	void OnSelectBaseSlot()
	{
		m_CurrSelectedSlot = eSelectSlot.eBaseItem;
		UpdateUI();
	}

	void OnSelectMaterialSlot()
	{
		m_CurrSelectedSlot = eSelectSlot.eMaterialItem;
		UpdateUI();
	}

	void OnReinforce()
	{
		EquipItemDynamicData baseItem = GetItemBySlot(eSelectSlot.eBaseItem);
		EquipItemDynamicData materialItem = GetItemBySlot(eSelectSlot.eMaterialItem);
		if (baseItem == null || materialItem == null)
		{
			PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "EquipItemReinforceNeedItem");
			return;
		}
		ReinforceResultPopup.Create(baseItem.SID, materialItem.SID, m_ReinforceResultHandle);
	}

	/// <summary>
	/// The material is used up and the base item changed, so the list is read again from the server.
	/// </summary>
	void OnReinforceResult(PopupResult Result)
	{
		for (int i = 0; i < m_SlotItems.Length; ++i)
		{
			m_SlotItems[i] = null;
		}
		m_CurrSelectedSlot = eSelectSlot.eBaseItem;
		UpdateUI();

		EquipItemList itemList = FindObjectOfType(typeof(EquipItemList)) as EquipItemList;
		if (itemList != null)
		{
			itemList.UpdateEquipItemListfromServer();
		}
	}

	void UpdateUI()
	{
		for (int i = 0; i < slotLabels.Length && i < m_SlotItems.Length; ++i)
		{
			EquipItemDynamicData item = m_SlotItems[i];
			slotLabels[i].text = (item == null) ? string.Empty : Localization.instance.Get(item.staticData.itemName) + " +" + item.reinforceLV;
		}
		for (int i = 0; i < selectMarks.Length; ++i)
		{
			NGUITools.SetActive(selectMarks[i], i == (int)m_CurrSelectedSlot);
		}
	}
}
