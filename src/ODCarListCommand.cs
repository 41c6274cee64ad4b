using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that requests the player's car list. Its result callbacks forward to the base-class
/// handlers.
/// </summary>
public class ODCarListCommand : OANetCommand
{
    public void Init()
    {
    }

    public override void Execute()
    {
        Generic_HTTP.CarReq(gameObject, HTTP_Recv.instance.WaitForGetCarList);
    }

    #region Result

    void CarListCompleteServer()
    {
        OnNetResultSuccess();
    }

    void CarListFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
