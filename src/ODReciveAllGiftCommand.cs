using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that takes every listed present at once. Its result callbacks forward to the base-class
/// handlers.
/// </summary>
public class ODReciveAllGiftCommand : OANetCommand
{
    private long[] m_PresentSeqs;

    public void Init(long[] presentSeqs)
    {
        m_PresentSeqs = presentSeqs;
    }

    public override void Execute()
    {
        Generic_HTTP.RecvAllTire(gameObject, HTTP_Recv.instance.WaitForRecvAllGiftTire, m_PresentSeqs);
    }

    #region Result

    void RecvAllGiftCompleteServer()
    {
        OnNetResultSuccess();
    }

    void RecvAllGiftFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
