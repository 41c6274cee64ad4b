/*
 * Shows one pending present as a row in a mailbox scroll list, and claims that present from the
 * server. Init stores the entry, fills the message and age labels through a LocalizePool, and
 * picks sprites by the present type code. OnGetGift checks equipment inventory space for codes
 * "100" to "104", then starts a coroutine that sends a receive command behind a loading overlay.
 * On success, the server's reply updates the player's tire, trophy or gold totals, logs the
 * receipt and shows a completion or equipment popup. The entry is then removed from the owning
 * list.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static EquipItemDefines;
using EquipItem;

public class MailBoxScrollUnit : MonoBehaviour
{
    private int _index;
    public MailBoxScrollList.MailBoxData data;
    public LocalizePool local = null;
    public UISprite backSprite;
    public UISprite buttonSprite;
    public MailBoxScrollList mailBoxScrollList;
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
    /// <summary>
    /// Falls back to a LocalizePool on the same GameObject when none was assigned, and initializes
    /// it before Init or SetMessage use it.
    /// </summary>
    void Awake()
    {
        if (local == null)
        {
            local = GetComponent<LocalizePool>();
            local.Init();
        }
    }
    public void Init(int _idx, MailBoxScrollList.MailBoxData mailBox)
    {
        index = _idx;
        // Must be assigned before SetMessage runs, because SetMessage reads presentType and
        // accountSeq from data rather than from its argument.
        data = mailBox;


        SetMessage(data.nickName);
        SetDate(data.recvDate);

        if (data.accountSeq == -1)
        {
            backSprite.spriteName = "PTRanking1";
        }
        else
        {
            backSprite.spriteName = "PTRanking1";
        }

        // Code "001" gets the tire button, and "100" to "104" build names such as "BTGacha_102".
        // Every other code, including "002" and "003", falls back to the event box sprite.
        if (data.presentType == "001")
        {
            buttonSprite.spriteName = "BTTire4";
        }
        else if(data.presentType == "100"
            || data.presentType == "101"
            || data.presentType == "102"
            || data.presentType == "103"
            || data.presentType == "104")
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("BTGacha_");
            sb.Append(data.presentType);
            buttonSprite.spriteName = sb.ToString();
        }
        else
        {
            buttonSprite.spriteName = "BTEventBox";
        }
        

    }
    /// <summary>
    /// Builds the item name from the present type, leaving it empty for unrecognized codes. It then
    /// fills one of three localized templates chosen by accountSeq. Values above -1 use the friend
    /// template with sender name, item and quantity. -1 and -2 get only item and quantity. Any
    /// value below -2 leaves the label unchanged, as does a null local.
    /// </summary>
    public void SetMessage(string name)
    {
        if (local != null)
        {
            StringBuilder sb = new StringBuilder();
            if (data.presentType == "001")
            {
                sb.Append(Localization.instance.Get("TireName"));
            }
            if (data.presentType == "002")
            {
                sb.Append(Localization.instance.Get("TrophyName"));
            }
            if (data.presentType == "003")
            {
                sb.Append(Localization.instance.Get("GoldName"));
            }
            if (data.presentType == "100"
            || data.presentType == "101"
            || data.presentType == "102"
            || data.presentType == "103"
            || data.presentType == "104")
            {
                // For example, type "103" looks up the key "gotchaItem_103".
                StringBuilder sb_2 = new StringBuilder();
                sb_2.Append("gotchaItem_");
                sb_2.Append(data.presentType);
                sb.Append(Localization.instance.Get(sb_2.ToString()));
            }

            if (data.accountSeq > -1)
            {
                string st = Localization.instance.Get("FriendPresent");
                string value = string.Format(st, name, sb.ToString(), data.presentQty);
                local.SetLabel("Comment_Label", value);
            }
            else if (data.accountSeq == -1)
            {
                string st = Localization.instance.Get("FenretoPresentMent");
                string value = string.Format(st, sb.ToString(), data.presentQty);
                local.SetLabel("Comment_Label", value);
            }
            else if (data.accountSeq == -2)
            {
                string st = Localization.instance.Get("EventPresentMent");
                string value = string.Format(st, sb.ToString(), data.presentQty);
                local.SetLabel("Comment_Label", value);
            }
        }
    }

    public void SetDate(string date)
    {
        DateTime today = DateTime.Today;
        char[] delimeter = { 'U', 'T', 'C', '.' };
        // Keeps only the text before the first 'U', 'T', 'C' or '.', which drops a trailing zone
        // suffix or fractional seconds. The remainder must match the exact pattern, or ParseExact
        // throws.
        string[] split = date.Split(delimeter);

        DateTime recive = DateTime.ParseExact(
            split[0],
            "yyyy-MM-dd HH:mm:ss",
            null);

        recive = recive.AddHours(9);

        // The span is measured from local midnight today, and Days truncates toward zero. A
        // shifted time 30 hours before midnight gives 1.25 days, so 1. Any shifted time later
        // today gives a negative fraction, so 0, which shows the "ToDay" text.
        TimeSpan span = today - recive;


        int total = span.Days;

        if (local != null)
        {
            if (total == 0)
            {
                string st = Localization.instance.Get("ToDay");
                local.SetLabel("D-day_Label", st);
            }
            else
            {
                string st = Localization.instance.Get("ReciveDate");
                // The day count is passed as a format argument for the localized template.
                local.SetLabel("D-day_Label", st, total);
            }
        }
    }

    /// <summary>
    /// For equipment present codes, a full inventory, meaning the item count is at or above
    /// capacity, shows a popup and returns without contacting the server. All other types go
    /// straight to the request.
    /// </summary>
    private void OnGetGift()
    {
        if (data.presentType == "100"
            || data.presentType == "101"
            || data.presentType == "102"
            || data.presentType == "103"
            || data.presentType == "104")
        {
            if (CRSystem.instance.itemInventory.GetEquipItemCount() >= 
                CRSystem.instance.itemInventory.inventorycount)
            {
                PopUp.Create(PopUp.eStyle.Done
                           , null
                           , string.Empty
                           , string.Empty
                           , "EquipItemInvenFull");
                return;
            }
        }

        StartCoroutine(ReqeustRecvGift(data.presentSeq));
    }

    private IEnumerator ReqeustRecvGift(long presentSeq)
    {
        Loading.Create("ReqeustRecvGift");
        ODReciveGiftCommand command = OANetCommand.MakeInstance<ODReciveGiftCommand>();
        command.Init(presentSeq);
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        ResponseResult result = command.responseResult;
        // The command is destroyed and the overlay released before branching, so both the success
        // and the failure paths are cleaned up. On failure, the server's errorCode is used as the
        // popup key.
        command.DestroyInstance();
        Loading.ReleaseObject();
        if (result.isSuccess == true)
        {
            RecvGiftCompleteServer();
        }
        else
        {
            PopUp.Create(PopUp.eStyle.Done
                   , null
                   , string.Empty
                   , string.Empty
                   , result.errorCode);
        }
    }

    void RecvGiftCompleteServer()
    {
        if (Glocalization.instance.spec.isDebugLog == true)
        {
            Debug.Log("[GiftUnit::RecvComplelteServer]");
        }
        // From here on, the reply's recvType drives the handling rather than data.presentType. For
        // types "001" to "003", recvQty replaces the stored total instead of being added to it.
        // The log call takes the gold, trophy and tire amounts in that order, with zeros for the
        // other two.
        HTTP_RecvGiftTire recvData = (HTTP_RecvGiftTire)HTTP_Recv.instance.GetRecvData("HTTP_RecvGiftTire");
        if (recvData.recvType == "001")
        {
            PlayerDataBase.instance.tireCount = (int)recvData.recvQty;
            Generic_HTTP_Log.PresentRecive(data.accountSeq, data.presentSeq, "001", 0, 0, recvData.recvQty);
        }
        else if (recvData.recvType == "002")
        {
            PlayerDataBase.instance.trophyCount = recvData.recvQty;
            Generic_HTTP_Log.PresentRecive(data.accountSeq, data.presentSeq, "002", 0, recvData.recvQty, 0);
        }
        else if (recvData.recvType == "003")
        {
            PlayerDataBase.instance.money = recvData.recvQty;
            Generic_HTTP_Log.PresentRecive(data.accountSeq, data.presentSeq, "003", recvData.recvQty, 0, 0);
        }

        // Reactivates the tagged money display. Only the trophy value is pushed to it here, and
        // the gold branch just reassigns the same money value again.
        GameObject go = GameObject.FindGameObjectWithTag("MoneyInfo");
        if (go != null)
        {
            NGUITools.SetActiveSelf(go, true);
            MoneyInfo moneyInfo = go.GetComponent<MoneyInfo>();
            if (moneyInfo != null)
            {
                if (recvData.recvType == "002")
                {
                    moneyInfo.myTrophy = PlayerDataBase.instance.trophyCount;
                }
                else if (recvData.recvType == "003")
                {
                    PlayerDataBase.instance.money = recvData.recvQty;
                }
            }
        }

        if (recvData.recvType == "001")
        {
            PopUp.Create(PopUp.eStyle.Done
            , null
            , string.Empty
            , string.Empty
            , "RecvTireComplete");
        }
        else if (recvData.recvType == "002")
        {
            PopUp.Create(PopUp.eStyle.Done
            , null
            , string.Empty
            , string.Empty
            , "RecvTrophyComplete");
        }
        else if (recvData.recvType == "003")
        {
            PopUp.Create(PopUp.eStyle.Done
            , null
            , string.Empty
            , string.Empty
            , "RecvGoldComplete");
        }

        if (recvData.recvType == "100"
            || recvData.recvType == "101"
            || recvData.recvType == "102"
            || recvData.recvType == "103"
            || recvData.recvType == "104")
        {
            // Equipment types rebuild the item from static data, set the server key, grade and two
            // sub-options, and then open the premium gotcha result popup.
            EquipItemData itemData = EquipItemDataBase.instance.GetEquipItemDataByIndex(recvData.equipItemNo);
            EquipItemDynamicData myData = new EquipItemDynamicData();

            myData.Build(itemData);
            myData.SID = recvData.equipItemNoKey;
            myData.itemGrade = StrToEnum.GetItemGrade(recvData.grade);

            myData.subOptionData.AddSubOption(recvData.optionNo1);
            myData.subOptionData.AddSubOption(recvData.optionNo2);

            EquipItemGotchaSuccessPopup.Create(eGotchaType.PremiumGotcha, null, false, myData);
        }

        // Removes the entry from both the data list and the visible units by presentSeq. When none
        // remain, the claim-all button is disabled and the new-mail indicator is cleared.
        mailBoxScrollList.RemoveMailBoxData(data.presentSeq);
        mailBoxScrollList.RemoveMailBoxUnit(data.presentSeq);

        if (mailBoxScrollList.mailBoxCount == 0)
        {
            mailBoxScrollList.allOkButton.isEnabled = false;
            GameEventSystem.instance.OnMailBoxNewItem(false);
        }
    }

    /// <summary>
    /// Only writes a debug log line, and only when the spec's debug flag is set.
    /// </summary>
    void RecvFailServer()
    {
        if (Glocalization.instance.spec.isDebugLog == true)
        {
            Debug.Log("[GiftUnit::RecvFailServer]");
        }
    }
}
