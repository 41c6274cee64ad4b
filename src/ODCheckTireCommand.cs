/*
 * Execute sends the tire check request with this command's game object and HTTP_Recv's
 * WaitForCheckTire callback. The result methods pass success, failure or network error to the base
 * handlers.
 */
using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

public class ODCheckTireCommand : OANetCommand
{
    public void Init()
    {
    }

    public override void Execute()
    {
        Generic_HTTP.TireCheckReq(gameObject, HTTP_Recv.instance.WaitForCheckTire);
    }

    #region Result

    void CheckTireCompleteServer()
    {
        OnNetResultSuccess();
    }

    void CheckTireFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError() // 돌발상황의 네트워크 통신
    {
        OnNetError();
    }

    #endregion
}
