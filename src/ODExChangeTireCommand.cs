using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that exchanges trophies for tires. Its result callbacks forward to the base-class
/// handlers.
/// </summary>
public class ODExChangeTireCommand : OANetCommand
{
    private int m_ExchangeNo;

    public void Init(int exchangeNo)
    {
        m_ExchangeNo = exchangeNo;
    }

    public override void Execute()
    {
        Generic_HTTP.ExChangeTire(gameObject, HTTP_Recv.instance.WaitForExchangeTire, m_ExchangeNo);
    }

    #region Result

    void ExchangeTireCompleteServer()
    {
        OnNetResultSuccess();
    }

    void ExchangeTireFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
