using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that draws a car of the car gacha, or draws again. Its result callbacks forward to the
/// base-class handlers.
/// </summary>
public class ODBuyCarGotyaCommand : OANetCommand
{
    private int m_CarIndex;
    private bool m_IsRetry;

    public void Init(int carIndex, bool isRetry)
    {
        m_CarIndex = carIndex;
        m_IsRetry = isRetry;
    }

    public override void Execute()
    {
        Generic_HTTP.GotYa_EventCarStart(gameObject, HTTP_Recv.instance.WairForGotYa_EventCar, m_CarIndex, m_IsRetry);
    }

    #region Result

    void BuyCarGotyaCompleteServer()
    {
        OnNetResultSuccess();
    }

    void BuyCarGotyaFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
