using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that buys a class for a car. Its result callbacks forward to the base-class handlers.
/// </summary>
public class ODBuyClassCommand : OANetCommand
{
    private int m_CarIndex;
    private string m_CarClass;

    public void Init(int carIndex, string carClass)
    {
        m_CarIndex = carIndex;
        m_CarClass = carClass;
    }

    public override void Execute()
    {
        Generic_HTTP.BuyClass(gameObject, HTTP_Recv.instance.WaitForBuyClass, m_CarIndex, m_CarClass);
    }

    #region Result

    void CompleteBuyClassServer()
    {
        OnNetResultSuccess();
    }

    void FailBuyClassServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
