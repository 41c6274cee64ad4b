using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that requests the trophy values of car trades. Its result callbacks forward to the base-
/// class handlers.
/// </summary>
public class ODTradeTrophyListCommand : OANetCommand
{
    public void Init()
    {
    }

    public override void Execute()
    {
        Generic_HTTP.TradeTrophyList(gameObject, HTTP_Recv.instance.WaitForTradeTrophyList);
    }

    #region Result

    void CompleteTradeTrophyList()
    {
        OnNetResultSuccess();
    }

    void FailTradeTrophyList(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
