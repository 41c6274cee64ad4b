using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that requests the grand prix event state. Its result callbacks forward to the base-class
/// handlers.
/// </summary>
public class ODGrandPrixInfoCommand : OANetCommand
{
    public void Init()
    {
    }

    public override void Execute()
    {
        Generic_HTTP.GrandPrixInfo(gameObject, HTTP_Recv.instance.WaitForGrandPrixInfo);
    }

    #region Result

    void CompleteGrandPrixInfoServer()
    {
        OnNetResultSuccess();
    }

    void FailGrandPrixInfoServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
