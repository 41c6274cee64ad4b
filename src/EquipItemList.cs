/*
 * Keeps a scrollable grid of equipment rows in step with the player's item inventory. Init
 * refreshes the count label and then rebuilds the rows: it copies every inventory entry into
 * itemdataList, creates one EquipItemScroll per entry under this object's UIGrid, and gives each
 * row its list index. Rows call back into this list to add or remove single entries without a full
 * rebuild. SendPacketEquipItemListInfo fetches the list from the server, rebuilds it, and
 * reapplies the remembered tab, because freshly created rows always start on the item-list tab.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EquipItem;


public class EquipItemList : MonoBehaviour
{

    public GameObject equipitemScroll;
    public EquipItemSlotUI equipUI;
    public EquipmentReinforceInfoUI reinforceUI;

    public UILabel m_equipitemCount;
    public UIButton InvenBuyBtn;

    Transform myTrans;

    /// <summary>
    /// Data behind each row, in the same order as equipitemScrollList, so row i is built from
    /// itemdataList[i].
    /// </summary>
    public List<EquipItemDynamicData> itemdataList = new List<EquipItemDynamicData>();
    List<EquipItemScroll> equipitemScrollList = new List<EquipItemScroll>();

    /// <summary>
    /// Last tab passed to SetTabState; the server refresh reapplies it after rebuilding the rows.
    /// </summary>
    LobbyEquipmentPage.eTabState m_currtab;
    /// <summary>
    /// Inventory capacity cap; once inventorycount reaches it, the buy button is disabled.
    /// </summary>
    readonly int invenMax = 100;

    public int equipItemCount
    {
        get
        {
            return itemdataList.Count;
        }
    }
  

    public void Init()
    {
        UpdateUI();
        InitEquipItemScroll();        
    }

    public void scrollReposition()
    {
        gameObject.GetComponent<UIGrid>().Reposition();
    }

    public void RemoveEquipItemScrollList()
    {
        foreach (EquipItemScroll itemUi in equipitemScrollList)
        {
            // DestroyImmediate removes the rows within this frame, so a grid Reposition that
            // follows does not still see them as children.
            DestroyImmediate(itemUi.gameObject);
        }

        equipitemScrollList.Clear();
    }

    public void UpdateUI()
    {        
        // The localized format takes two values: the number of equipment items and the inventory
        // capacity.
        m_equipitemCount.text = string.Format(Localization.instance.Get("EquipItemInvenCount"),CRSystem.instance.itemInventory.GetEquipItemCount(),CRSystem.instance.itemInventory.inventorycount);

        if (CRSystem.instance.itemInventory.inventorycount >= invenMax)
        {
            InvenBuyBtn.isEnabled = false;
        }
    }

    void InitEquipItemScroll()
    {
        // Both lists are emptied first so that calling Init again does not duplicate rows.
        itemdataList.Clear();
        RemoveEquipItemScrollList();

        // Iterated as DictionaryEntry pairs; each key is an item SID, which is looked up again to
        // get the item data. Row order follows the collection's enumeration order.
        var hashtableCollection = CRSystem.instance.itemInventory.GetItemList(); //인벤에 잇는 것들.        

        EquipItemDynamicData itemData = null;
        foreach (System.Collections.DictionaryEntry element in hashtableCollection)
        {
            itemData = CRSystem.instance.itemInventory.GetItembyIdx(element.Key.ToString());
            itemdataList.Add(itemData);
        }            

        for (int i = 0; i < itemdataList.Count; i++)
        {
            EquipItemScroll item = CreateEquipItemScrollUnit(i);

            gameObject.GetComponent<UIGrid>().Reposition();

            itemData = itemdataList[i];
            item.Init(i, itemData, gameObject);
        }
        gameObject.GetComponent<UIGrid>().Reposition();
    }

    EquipItemScroll CreateEquipItemScrollUnit(int count)
    {
        GameObject go = Instantiate(equipitemScroll) as GameObject;

        // D4 zero-pads the index, so index 7 gives the name "0007_EquipItem".
        string name = string.Format("{0:D4}_EquipItem", count);
        go.name = name;
        // Parented under the grid with scale and position reset, so the UIGrid alone decides where
        // the row sits.
        go.transform.parent = transform;
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        go.transform.localPosition = new Vector3(0f, 0f, 0f);

        EquipItemScroll obj = go.GetComponent<EquipItemScroll>();

        // Back reference that the row's button handlers use to reach this list and its equip and
        // reinforce panels.
        obj.equipItemListUI = this;

        equipitemScrollList.Add(obj);

        return obj;                                 
    }

    public void RemoveEquipItemData(string sid)
    {
        // Removes only the first entry with a matching SID. The break is required, because
        // removing from a List while a foreach over it continues throws on the next step.
        foreach (EquipItemDynamicData item in itemdataList)
        {
            if (item.SID == sid)
            {
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("RemoveEquipItemData : " + sid);
                }                

                itemdataList.Remove(item);
                break;
            }
        }
    }

    public void RemoveEquipItemList(string sid)
    {
        int removeIndex = 0;
        int maxindex = equipitemScrollList.Count;

        foreach (EquipItemScroll itemUi in equipitemScrollList)
        {
            if (itemUi.SID == sid)
            {
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("RemoveEquipItemList : " + sid);
                }                

                // The row's stored index marks where the gap opens; rows from that point on are
                // renumbered and slid into it.
                removeIndex = itemUi.index;
                DestroyImmediate(itemUi.gameObject);
                equipitemScrollList.Remove(itemUi);
                break;
            }       
        }
       
        if (removeIndex != maxindex)
        {
            Vector3 pos;
            int nowindex = 0;
            // Rows before the gap keep their index. Each later row gets an index one lower and
            // tweens up by one cellHeight over 0.2 s. Example: removing index 2 from five rows
            // leaves 0 and 1 unchanged, and the old rows 3 and 4 become 2 and 3.
            foreach(EquipItemScroll item in equipitemScrollList)
            {
               if(removeIndex > nowindex)
               {
                   item.index = nowindex;
                   nowindex++;
               }
               else
               {                   
                   item.index = nowindex;
                   pos = item.transform.localPosition;
                   TweenPosition.Begin(item.gameObject, 0.2f, new Vector3(pos.x, pos.y + gameObject.GetComponent<UIGrid>().cellHeight, pos.z));
                   nowindex++;
               }
            }
        }
    }

    /// <summary>
    /// Appends a single row for an inventory item without rebuilding the list. If the SID is not in
    /// the inventory, it logs and changes nothing.
    /// </summary>
    public void AddEquipItemData(string sid)
    {
        EquipItemDynamicData itemData = CRSystem.instance.itemInventory.GetItembyIdx(sid);
        if (itemData == null)
        {
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("item not find form iteminven : "+sid);
            }            
            return;
        }
        itemdataList.Add(itemData);

        // The new row's index is the last list position; with 6 entries already present, the added
        // item gets index 6.
        int index = itemdataList.Count - 1;
        EquipItemScroll item = CreateEquipItemScrollUnit(index);

        gameObject.GetComponent<UIGrid>().Reposition();

        itemData = itemdataList[index];
        item.Init(index, itemData, gameObject);
    }

    /// <summary>
    /// Stores the tab and pushes it to every existing row. Rows added later must be given it again.
    /// </summary>
    public void SetTabState(LobbyEquipmentPage.eTabState etab)
    {
        m_currtab = etab;

        foreach(EquipItemScroll item in equipitemScrollList)
        {
            item.SetTabBtnState(etab);
        }
    }

    public void UpdateEquipItemListfromServer()
    {
        StartCoroutine("SendPacketEquipItemListInfo");
    }

   

    public IEnumerator SendPacketEquipItemListInfo()
    {
        Loading.Create("_SendEquipItemListInfo");
        // The loop body runs once; its breaks give a single exit path for failure and success
        // alike.
        while (true)
        {

            NetQuery.EquipItemListInfo query = new NetQuery.EquipItemListInfo();
            query.Build();

            NetDispatcherResult dispatcherResult = new NetDispatcherResult();
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));
            // The loading indicator is released right after the request returns, whatever the
            // outcome.
            Loading.ReleaseObject();

            if (dispatcherResult.isNetError)
            {
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("NetQuery.EquipItemListInfo networkError");
                }                
                // On a network error or a server failure, the inventory and rows are left as they
                // were, but the tab is still reapplied below.
                break;
            }

            if (!dispatcherResult.isSuccess)
            {
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("NetQuery.EquipItemListInfo Fail : " + dispatcherResult.errorCode);
                }                
                break;
            }

            NetRecive.EquipItemListInfo recivePacket = dispatcherResult.GetReciveData<NetRecive.EquipItemListInfo>();
            // The server list is applied to the inventory before Init, because Init rebuilds the
            // rows from the inventory.
            CRSystem.instance.UpdateServerEquipItem(recivePacket);
            Init();
            break;
        }

        SetTabState(m_currtab);        
    }
}
