/*
 * One row of the equipment list. It shows an item's grade art, its name with reinforcement level
 * and its option texts, and handles the equip, sell and reinforce-register buttons. What a button
 * does depends on m_currTabState: pressed on the wrong tab, it only switches the whole list
 * (through EquipItemList.SetTabState) to the tab that button belongs to. Equip and sell may first
 * open confirmation popups that call methods on this object by name. On server success, the item
 * leaves the local inventory and UpdateItem reloads the list from the server. Registering moves
 * the item into the reinforce panel's current slot and updates the list locally.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using EquipItem;

public class EquipItemScroll : MonoBehaviour
{
    public UIButton SellButton;
    public UIButton EquipButton;
    public UIButton RegisterButton;
    public UISprite itemGradeBGImg;
    public UISprite itemImg;
    public UISprite itemGradeImg;
    public UILabel itemName;
    public UILabel itemMainoptionLabel;
    public UILabel itemSuboptionLabel_1;
    public UILabel itemSuboptionLabel_2;

    Vector3 originPos;
    long costValue;

    public GameObject EquipGroupObj;
    public GameObject ReinforceGroupObj;

    public EquipItemList equipItemListUI;

    public AudioSource equipSnd;

    public enum eTabState
    {
        eEquipTab,
        eReinforceTab,
        MaxCount,
    }

    /// <summary>
    /// Current tab of this row; it decides which button group is visible and whether a press acts
    /// or only switches tabs.
    /// </summary>
    LobbyEquipmentPage.eTabState m_currTabState;

    int _index;
    public int index
    {
        get
        {
            return _index;
        }
        set
        {
            _index = value;
        }
    }

    string _sid;
    public string SID
    {
        get
        {
            return _sid;
        }
        set
        {
            _sid = value;
        }
    }

    /// <summary>
    /// Item shown by this row; the sell price, same-skill checks and max-level check read it.
    /// </summary>
    EquipItemDynamicData m_Itemdata;

    /// <summary>
    /// Reinforcement cap: an item at level 5 or higher cannot go into the base slot.
    /// </summary>
    readonly int maxLV = 5;

    public void Init(int id, EquipItemDynamicData data, GameObject parent)
    {
        // The index must match the row's position in the list, because
        // EquipItemList.RemoveEquipItemList uses it to find which rows to shift.
        index = id;
        SID = data.SID;
        m_Itemdata = data;

        itemGradeBGImg.spriteName = string.Format("img_grade_{0}_bg", data.itemGrade.ToString());
        itemImg.spriteName = data.staticData.iconFileName;
        itemGradeImg.spriteName = string.Format("img_grade_{0}", data.itemGrade.ToString());

        StringBuilder sb = new StringBuilder();

        sb.Append(Localization.instance.Get(data.staticData.itemName));

        // " +{0}" is appended only for a positive level, and the whole text is then used as a
        // format. Level 3 gives "Name +3"; level 0 leaves the name unchanged.
        if (data.reinforceLV > 0)
        {
            sb.Append(" +{0}");
        }

        itemName.text = string.Format(sb.ToString(), data.reinforceLV);

        string optTxt = string.Format(Localization.instance.Get(data.staticData.mainOption.Description), m_Itemdata.GetMainOptionValueDesc());
        itemMainoptionLabel.text = optTxt;

        optTxt = string.Format(Localization.instance.Get(data.subOptionData.GetSubOptionDesc(EquipItemDefines.eOptionCount.Option_1)), m_Itemdata.GetOptionVal_Desc_1());
        // If the formatted text equals the literal "SubOptionDesc_0", the label is blanked instead
        // of showing that text.
        itemSuboptionLabel_1.text = (optTxt == "SubOptionDesc_0") ? string.Empty : optTxt;


        optTxt = string.Format(Localization.instance.Get(data.subOptionData.GetSubOptionDesc(EquipItemDefines.eOptionCount.Option_2)), m_Itemdata.GetOptionVal_Desc_2());
        itemSuboptionLabel_2.text = (optTxt == "SubOptionDesc_0") ? string.Empty : optTxt;

        // Every row starts on the item-list tab; the owning list reapplies its own tab afterwards
        // when needed.
        m_currTabState = LobbyEquipmentPage.eTabState.eItemList;
        UpdateTab();
    }

    public void SetTabBtnState(LobbyEquipmentPage.eTabState etab)
    {
        m_currTabState = etab;
        UpdateTab();
    }
    /// <summary>
    /// Tab values other than the two handled here leave both button groups as they were.
    /// </summary>
    void UpdateTab()
    {
        switch (m_currTabState)
        {

            case LobbyEquipmentPage.eTabState.eItemList:
                NNUtil.SetActive(EquipGroupObj, true);
                NNUtil.SetActive(ReinforceGroupObj, false);

                break;

            case LobbyEquipmentPage.eTabState.eItemReinforce:
                NNUtil.SetActive(EquipGroupObj, false);
                NNUtil.SetActive(ReinforceGroupObj, true);

                break;

        }
    }

    void OnEquip()
    {
        if (m_currTabState != LobbyEquipmentPage.eTabState.eItemList)
        {
            equipItemListUI.SetTabState(LobbyEquipmentPage.eTabState.eItemList);
            return;
        }
        
        // CheckEquipItem returns true only when the selected slot is empty and no equipped item
        // shares the main option. Otherwise it opens a popup and returns false.
        if (CheckEquipItem())
        {
            StartCoroutine("_SendEquipItem");
        }        
    }

    IEnumerator _SendEquipItem()
    {
        Loading.Create("_SendEquipItem");

        while (true)
        {
            NetQuery.EquipItem query = new NetQuery.EquipItem();
            // Arguments: best driver's server index, the selected slot, this item's SID and its
            // static index, read from the inventory before the item is removed.
            query.Build(CRSystem.instance.GetBestDriverServerIndex(), (int)equipItemListUI.equipUI.selecedSlot, SID, CRSystem.instance.itemInventory.GetItembyIdx(SID).staticData.index);

            NetDispatcherResult dispatcherResult = new NetDispatcherResult();
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
            Loading.ReleaseObject();

            if (dispatcherResult.isNetError)
            {
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("NetQuery.EquipItem networkError");
                }                
                break;
            }

            if (!dispatcherResult.isSuccess)
            {
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("NetQuery.EquipItem Fail : " + dispatcherResult.errorCode);
                }
                break;
            }
            // The item is removed locally only after the server accepts the request. Slot info is
            // then refreshed before the list reload, so the slot UI shows the new item.
            CRSystem.instance.itemInventory.RemoveItem(SID);

            equipSnd.Play();
            yield return StartCoroutine(equipItemListUI.equipUI._SendSlotInfo(CRSystem.instance.GetBestDriverServerIndex()));
            yield return StartCoroutine(UpdateItem(LobbyEquipmentPage.eTabState.eItemList));

            break;
        }
    }

    /// <summary>
    /// Confirm handler for the same-skill popup: equips into the slot that already holds an item
    /// with the same main option.
    /// </summary>
    void _CoveredEquipItem()
    {
        int samePos = GetSlotposHaveSameSkill();
        StartCoroutine(_SendEquipItem(samePos));
    }

    IEnumerator _SendEquipItem(int slotpos)
    {
        Loading.Create("_SendEquipItem");

        while (true)
        {
            NetQuery.EquipItem query = new NetQuery.EquipItem();
            // Same flow as the parameterless version, but sends the given slot instead of the
            // panel's selected slot.
            query.Build(CRSystem.instance.GetBestDriverServerIndex(), slotpos, SID, CRSystem.instance.itemInventory.GetItembyIdx(SID).staticData.index);

            NetDispatcherResult dispatcherResult = new NetDispatcherResult();
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
            Loading.ReleaseObject();

            if (dispatcherResult.isNetError)
            {
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("NetQuery.EquipItem networkError");
                }
                break;
            }

            if (!dispatcherResult.isSuccess)
            {
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("NetQuery.EquipItem Fail : " + dispatcherResult.errorCode);
                }
                break;
            }
            CRSystem.instance.itemInventory.RemoveItem(SID);

            equipSnd.Play();
            yield return StartCoroutine(equipItemListUI.equipUI._SendSlotInfo(CRSystem.instance.GetBestDriverServerIndex()));
            yield return StartCoroutine(UpdateItem(LobbyEquipmentPage.eTabState.eItemList));

            break;
        }

    }

    void _SetEquipItem(int slotPos, EquipItemDynamicData itemdata)
    {
        PlayerDataBase.instance.SetEquipItem(itemdata, (EquipSlotDefines.eSlotType)slotPos);
        equipItemListUI.equipUI.SetEquipItemUI(itemdata, (EquipSlotDefines.eSlotType)slotPos);
        equipItemListUI.equipUI.SetSelectSlot((EquipSlotDefines.eSlotType)slotPos);
        CRSystem.instance.itemInventory.RemoveItem(itemdata.SID);

        StartCoroutine(UpdateItem(LobbyEquipmentPage.eTabState.eItemList));
    }

    /// <summary>
    /// Wraps the list reload in its own loading indicator and reapplies the tab afterwards, because
    /// the rebuilt rows start on the item-list tab.
    /// </summary>
    IEnumerator UpdateItem(LobbyEquipmentPage.eTabState etab)
    {
        Loading.Create("UpdateItem");
        yield return StartCoroutine(equipItemListUI.SendPacketEquipItemListInfo());
        equipItemListUI.SetTabState(etab);
        Loading.ReleaseObject();
    }

    void OnSell(GameObject obj)
    {
        if (m_currTabState != LobbyEquipmentPage.eTabState.eItemList)
        {
            equipItemListUI.SetTabState(LobbyEquipmentPage.eTabState.eItemList);
            return;
        }

        // The sell price shown is looked up by the item's grade; confirming calls _SellItemOK on
        // this object.
        PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "_SellItemOK", null, "Equip_sell", EquipItemDataBase.instance.m_SellCostDB.m_SellCost[(int)m_Itemdata.itemGrade]);
       
    }

    void _SellItemOK()
    {
        StartCoroutine(_SendSellItem(SID));
    }

    IEnumerator _SendSellItem(string itemsid)
    {
        Loading.Create("_SendSellItem");

        while (true)
        {
            NetQuery.EquipItemSell query = new NetQuery.EquipItemSell();
            query.Build(itemsid);

            NetDispatcherResult dispatcherResult = new NetDispatcherResult();
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
            Loading.ReleaseObject();

            if (dispatcherResult.isNetError)
            {
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("NetQuery.EquipItemSell networkError");
                }                
                break;
            }

            if (!dispatcherResult.isSuccess)
            {
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("NetQuery.EquipItemSell Fail : " + dispatcherResult.errorCode);
                }                
                break;
            }

            CRSystem.instance.itemInventory.RemoveItem(itemsid);
            // The list reload is started without waiting, so the gold update below runs at once.
            StartCoroutine(UpdateItem(LobbyEquipmentPage.eTabState.eItemList));

            NetRecive.EquipItemSell reciveData = dispatcherResult.GetReciveData<NetRecive.EquipItemSell>();
            // Gold is taken from the server's remaining amount rather than computed locally.
            PlayerDataBase.instance.goldAmount = reciveData.remainGoldAmt;
            Generic_HTTP_Log.EquipItemSell(reciveData.remainGoldAmt);
            break;
        }
    }

    void OnRegister()
    {        
        // Registering only acts on the reinforce tab; from any other tab, the first press just
        // switches to it.
        if (m_currTabState != LobbyEquipmentPage.eTabState.eItemReinforce)
        {            
            equipItemListUI.SetTabState(LobbyEquipmentPage.eTabState.eItemReinforce);
            return;
        }

        // Example: a +5 item cannot be registered while the base slot is selected and opens the
        // max-level popup instead.
        if (equipItemListUI.reinforceUI.currselectedSlot == EquipmentReinforceInfoUI.eSelectSlot.eBaseItem && m_Itemdata.reinforceLV >= maxLV)
        {
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "EquipItemMaxLV");
            return;
        }

        if (!CheckReinforceRegist(SID))
        {
            Loading.ReleaseObject();
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, "NotEquipItemGrade");
            return;
        }

        StartCoroutine(RegistItem(SID));        
    }


    IEnumerator RegistItem(string itemsid)
    {
        Loading.Create("RegistItem");

        // An item already in the current slot is returned to the list first, then the new item
        // takes the slot and its row is removed.
        if (equipItemListUI.reinforceUI.GetItemByCurrSlot() != null)
        {
            equipItemListUI.AddEquipItemData(equipItemListUI.reinforceUI.GetItemByCurrSlot().SID);
        }

        EquipItemDynamicData itemdata = CRSystem.instance.itemInventory.GetItembyIdx(itemsid);
        equipItemListUI.reinforceUI.SetItemEquip(itemdata);
        equipItemListUI.RemoveEquipItemData(itemsid);
        equipItemListUI.RemoveEquipItemList(itemsid);

        // Reapplies the tab so the row appended for the returned item, which Init set to the
        // item-list tab, shows its reinforce buttons.
        equipItemListUI.SetTabState(m_currTabState);

        Loading.ReleaseObject();
        // All work above runs in the same frame; the single yield only makes this a coroutine.
        yield return null;                
    }

    /// <summary>
    /// Grade rule between the two reinforce slots: the material must not be of lower grade than the
    /// base. Filling the material slot fails if the base outranks the candidate; filling the base
    /// slot fails if the candidate outranks the material. An empty opposite slot always passes.
    /// </summary>
    bool CheckReinforceRegist(string sid)
    {
        if (equipItemListUI.reinforceUI.currselectedSlot == EquipmentReinforceInfoUI.eSelectSlot.eMaterialItem)
        {
            EquipItemDynamicData itemdata = CRSystem.instance.itemInventory.GetItembyIdx(sid);
            if (equipItemListUI.reinforceUI.GetItemBySlot(EquipmentReinforceInfoUI.eSelectSlot.eBaseItem) == null)
            {
                return true;
            }

            if (equipItemListUI.reinforceUI.GetItemBySlot(EquipmentReinforceInfoUI.eSelectSlot.eBaseItem).itemGrade > itemdata.itemGrade)
            {
                return false;
            }
        }
        else if(equipItemListUI.reinforceUI.GetItemBySlot(EquipmentReinforceInfoUI.eSelectSlot.eMaterialItem) != null)
        {
            EquipItemDynamicData itemdata = CRSystem.instance.itemInventory.GetItembyIdx(sid);

            if (equipItemListUI.reinforceUI.GetItemBySlot(EquipmentReinforceInfoUI.eSelectSlot.eMaterialItem).itemGrade < itemdata.itemGrade)
            {
                return false;
            }
        }

        return true;
    }



    bool CheckEquipItem()
    {
        if (CheckSameSkillbyAllSlot())
        {
            PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "_CoveredEquipItem", null, "Equip_sameskill");
            return false;
        }

        EquipItemDynamicData itemdata = PlayerDataBase.instance.equipitemslot[(int)equipItemListUI.equipUI.selecedSlot];

        if (itemdata == null)
        {
            return true;
        }

        StringBuilder sb = new StringBuilder();
        sb.Append(Localization.instance.Get(itemdata.staticData.itemName));
        if (itemdata.reinforceLV > 0)
        {
            sb.Append(" +{0}");
        }

        string equipitemname = string.Format(sb.ToString(), itemdata.reinforceLV);
        // Setting Length to 0 empties the builder so it can be reused for the second name.
        sb.Length = 0; //reset

        sb.Append(Localization.instance.Get(m_Itemdata.staticData.itemName));
        if (m_Itemdata.reinforceLV > 0)
        {
            sb.Append(" +{0}");
        }
        string inven_equipitemname = string.Format(sb.ToString(), m_Itemdata.reinforceLV);

        // The popup shows the equipped name and this item's name; confirming calls _SendEquipItem,
        // which replaces the item in the selected slot.
        PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "_SendEquipItem", null, "Equip_sameslot", equipitemname, inven_equipitemname);                

        return false;
    }

    bool CheckEquipEmptySlot()
    {
        if (PlayerDataBase.instance.equipitemslot[(int)equipItemListUI.equipUI.selecedSlot] != null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// On a match, this also moves the equip panel's selected slot to the matching slot, so later
    /// equip code targets that slot.
    /// </summary>
    bool CheckSameSkillbyAllSlot()
    {
        for (int i = 0; i < PlayerDataBase.instance.equipitemslot.Length; i++)
        {
            if (PlayerDataBase.instance.equipitemslot[i] == null)
            {
                continue;
            }

            if (m_Itemdata.staticData.mainOption.Index == PlayerDataBase.instance.equipitemslot[i].staticData.mainOption.Index)
            {
                equipItemListUI.equipUI.selecedSlot = (EquipSlotDefines.eSlotType)i;
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Same scan without changing the selected slot; it returns the array length when no slot
    /// matches.
    /// </summary>
    int GetSlotposHaveSameSkill()
    {
        for (int i = 0; i < PlayerDataBase.instance.equipitemslot.Length; i++)
        {
            if (PlayerDataBase.instance.equipitemslot[i] == null)
            {
                continue;
            }

            if (m_Itemdata.staticData.mainOption.Index == PlayerDataBase.instance.equipitemslot[i].staticData.mainOption.Index)
            {
                return i;
            }
        }

        return PlayerDataBase.instance.equipitemslot.Length;
    }
}
