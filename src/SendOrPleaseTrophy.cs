/*
 * Popup for another player's rank row with two choices: send a trophy through the shop, or send a
 * social message asking for one. Init must run after rankData is set. It enables the request
 * button only when no request to this user has been stored in PlayerPrefs, or when the stored time
 * is at least a full day old.
 */
using UnityEngine;
using System;

public class SendOrPleaseTrophy : MonoBehaviour
{
    public CRSystem.RankData rankData;

    public UIButton pleaseButton;

    public void Init()
    {
        if (CheckPleasePresentDate() == true)
        {
            pleaseButton.isEnabled = true;
        }
        else
        {
            pleaseButton.isEnabled = false;
        }
    }

    /// <summary>
    /// The Yes callback is SendPresentOk.
    /// </summary>
    private void OnSendTrophy()
    {
        PopUp.Create(PopUp.eStyle.YesNo, this.gameObject, "SendPresentOk", string.Empty, "SendPresentMent", rankData.nickname);
    }

    private void OnPleaseTrophy()
    {
        PopUp.Create(PopUp.eStyle.OkCancel, this.gameObject, "SendPleasePresentOk", string.Empty, "PleaseMessage", rankData.nickname);
    }

    void OnExit()
    {
        DestroyImmediate(this.gameObject);
    }

    /// <summary>
    /// Opens the trophy shop for the recipient's account, then closes this popup.
    /// </summary>
    void SendPresentOk()
    {
        ShopTrophy obj = ShopTrophy.Create(rankData.accountSeq);
        obj.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);

        OnExit();
    }

    void SendPleasePresentOk()
    {
        string key = "PP_" + rankData.userId;
        // The time is stored with DateTime.ToString and read back by Convert.ToDateTime, both
        // using the current culture.
        PlayerPrefs.SetString(key, DateTime.Now.ToString());
        pleaseButton.isEnabled = false;

        string MsgCode = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.PleaseTrophy);
        string msg = Localization.instance.Get(MsgCode);
        // The sender's nickname fills both placeholders {0} and {1}.
        string sendMsg = string.Format(msg, SocialPlatformDataBase.instance.userData.nickName, SocialPlatformDataBase.instance.userData.nickName);
        SocialPlatformData.SocialPlatformFriendData friendData = SocialPlatformDataBase.instance.friendDataList.GetAppFriendData(rankData.userId);
        SocialPlatformData.SendMessageData requestData = SocialPlatformFactory.instance.CreateSendMessageData(sendMsg, friendData);
        if (Glocalization.instance.spec.isDebugLog == true)
        {
            Debug.Log(sendMsg);
        }
        // A null handle means the result of the send is not awaited.
        SocialPlatform.instance.SendMessage(null, requestData);

        // Closing the confirmation calls OnExit and destroys the popup.
        PopUp.Create(PopUp.eStyle.Done, this.gameObject, "OnExit", string.Empty, "PleaseSendMessageOk");
    }

    //트로피 달라는 메세지 보낸지 24시간 지난지 확인하는 로직
    private bool CheckPleasePresentDate()
    {
        string key = "PP_" + rankData.userId;

        // "Empty" is the default for a user never asked before, which counts as allowed.
        string pleaseDate = PlayerPrefs.GetString(key, "Empty");
        if (pleaseDate == "Empty")
            return true;

        DateTime ss = System.Convert.ToDateTime(pleaseDate);
        // Days counts only whole days, so a gap of 23 hours 59 minutes gives 0 and the request
        // stays blocked.
        if ((DateTime.Now - ss).Days > 0)
        {
            return true;
        }

        return false;
    }
}
