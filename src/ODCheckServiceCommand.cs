/*
 * Execute sends the check-service request with this command's game object and HTTP_Recv's
 * WaitForCheckService callback. The result methods pass success, server failure or network error
 * to the base handlers.
 */
using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

public class ODCheckServiceCommand : OANetCommand
{
    public void Init()
    {
    }

    public override void Execute()
    {
        Generic_HTTP.CheckService(gameObject, HTTP_Recv.instance.WaitForCheckService);
    }
    #region Result

    void CompleteCheckService()
    {
        OnNetResultSuccess();
    }
    void FailCheckService(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError() // 돌발상황의 네트워크 통신
    {
        OnNetError();
    }
    #endregion
}
