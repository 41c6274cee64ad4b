using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that sends a tire to another player. Its result callbacks forward to the base-class
/// handlers.
/// </summary>
public class ODSendTireCommand : OANetCommand
{
    private long m_AccountSeq;
    private bool m_IsDormancy;

    public void Init(long accountSeq, bool isDormancy)
    {
        m_AccountSeq = accountSeq;
        m_IsDormancy = isDormancy;
    }

    public override void Execute()
    {
        Generic_HTTP.SendGiftTire(gameObject, HTTP_Recv.instance.WaitForSendGiftTire, m_AccountSeq, m_IsDormancy);
    }

    #region Result

    void SendGiftCompleteServer()
    {
        OnNetResultSuccess();
    }

    void SendGiftFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
