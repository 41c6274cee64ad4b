using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that buys a car by its index. Its result callbacks forward to the base-class handlers.
/// </summary>
public class ODBuyCarCommand : OANetCommand
{
    private int m_CarIndex;

    public void Init(int carIndex)
    {
        m_CarIndex = carIndex;
    }

    public override void Execute()
    {
        Generic_HTTP.BuyCar(gameObject, HTTP_Recv.instance.WaitForBuyCar, m_CarIndex);
    }

    #region Result

    void BuyCarCompleteServer()
    {
        OnNetResultSuccess();
    }

    void BuyCarFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
