using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that requests the list of friends already invited. Its result callbacks forward to the
/// base-class handlers.
/// </summary>
public class ODInvitationListCommand : OANetCommand
{
    public void Init()
    {
    }

    public override void Execute()
    {
        Generic_HTTP.InvitationList(gameObject, HTTP_Recv.instance.WaitForInviteList);
    }

    #region Result

    void InviteListCompleteServer()
    {
        OnNetResultSuccess();
    }

    void InviteListFailerver(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
