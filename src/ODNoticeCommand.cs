/*
 * Execute requests the notice with this command's game object and HTTP_Recv's WaitForCheckNotice
 * callback. The result methods pass success, failure or network error to the base handlers.
 */
using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

public class ODNoticeCommand : OANetCommand
{
    public void Init()
    {
    }

    public override void Execute()
    {
        Generic_HTTP.Notice(gameObject, HTTP_Recv.instance.WaitForCheckNotice);
    }
    #region Result

    void CompleteNoticeService()
    {
        OnNetResultSuccess();
    }

    void FailNotice(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError() // 돌발상황의 네트워크 통신
    {
        OnNetError();
    }
    #endregion
}
