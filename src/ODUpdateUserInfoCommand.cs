/*
 * Execute sends the user-info update with this command's game object and HTTP_Recv's
 * WaitForUpdateUserInfo callback. The result methods pass success, failure with its error code, or
 * network error on to the base handlers.
 */
using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

public class ODUpdateUserInfoCommand : OANetCommand
{
    public void Init()
    {
    }

    public override void Execute()
    {
        Generic_HTTP.UpdateUserInfo(gameObject, HTTP_Recv.instance.WaitForUpdateUserInfo);
    }

    #region Result

    void UpdateUserInfoCompleteServer()
    {
        OnNetResultSuccess();
    }

    void UpdateUserInfoFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError() // 돌발상황의 네트워크 통신
    {
        OnNetError();
    }

    #endregion
}
