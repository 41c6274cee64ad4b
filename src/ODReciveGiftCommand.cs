using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that takes one present. Its result callbacks forward to the base-class handlers.
/// </summary>
public class ODReciveGiftCommand : OANetCommand
{
    private long m_PresentSeq;

    public void Init(long presentSeq)
    {
        m_PresentSeq = presentSeq;
    }

    public override void Execute()
    {
        Generic_HTTP.RecvGiftTire(gameObject, HTTP_Recv.instance.WaitForRecvGift, m_PresentSeq);
    }

    #region Result

    void RecvGiftCompleteServer()
    {
        OnNetResultSuccess();
    }

    void RecvGiftFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
