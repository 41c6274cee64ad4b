using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that requests the player's item list. Its result callbacks forward to the base-class
/// handlers.
/// </summary>
public class ODGetItemListCommand : OANetCommand
{
    public void Init()
    {
    }

    public override void Execute()
    {
        Generic_HTTP.GetItemList(gameObject, HTTP_Recv.instance.WaitForGetItemList);
    }

    #region Result

    void GetItemListCompleteServer()
    {
        OnNetResultSuccess();
    }

    void GetItemListFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void GetItemListNetError()
    {
        OnNetError();
    }

    #endregion
}
