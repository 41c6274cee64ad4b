using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that buys an unlocked car by its index. Its result callbacks forward to the base-class
/// handlers.
/// </summary>
public class ODUnlockBuyCarCommand : OANetCommand
{
    private int m_CarIndex;

    public void Init(int carIndex)
    {
        m_CarIndex = carIndex;
    }

    public override void Execute()
    {
        Generic_HTTP.UnLockBuyCar(gameObject, HTTP_Recv.instance.WaitForUnlockBuyCar, m_CarIndex);
    }

    #region Result

    void UnlockBuyCompleteServer()
    {
        OnNetResultSuccess();
    }

    void UnlockBuyFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
