using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that exchanges trophies for gold. Its result callbacks forward to the base-class
/// handlers.
/// </summary>
public class ODExChangeGoldCommand : OANetCommand
{
    private int m_ExchangeNo;

    public void Init(int exchangeNo)
    {
        m_ExchangeNo = exchangeNo;
    }

    public override void Execute()
    {
        Generic_HTTP.ExChangeGold(gameObject, HTTP_Recv.instance.WaitForExchangeGold, m_ExchangeNo);
    }

    #region Result

    void ExchangeGoldCompleteServer()
    {
        OnNetResultSuccess();
    }

    void ExchangeGoldFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
