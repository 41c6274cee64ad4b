using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that allows or refuses presents from friends. Its result callbacks forward to the base-
/// class handlers.
/// </summary>
public class ODSetAbleReciveTireCommand : OANetCommand
{
    private bool m_IsAble;

    public void Init(bool isAble)
    {
        m_IsAble = isAble;
    }

    public override void Execute()
    {
        Generic_HTTP.AbleRecvGift(gameObject, HTTP_Recv.instance.WaitForAbleGiftSetting, m_IsAble);
    }

    #region Result

    void GiftAbleCompleteServer()
    {
        OnNetResultSuccess();
    }

    void GiftAbleFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
