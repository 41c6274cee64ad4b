using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that buys an item and uses it at once. Its result callbacks forward to the base-class
/// handlers.
/// </summary>
public class ODBuyUseItemCommand : OANetCommand
{
    private CRSystem.eItemCode m_ItemCode;

    public void Init(CRSystem.eItemCode itemCode)
    {
        m_ItemCode = itemCode;
    }

    public override void Execute()
    {
        Generic_HTTP.BuyUseItem(gameObject, HTTP_Recv.instance.WaitForBuyUseItem, (int)m_ItemCode);
    }

    #region Result

    void BuyUseItemCompleteServer()
    {
        OnNetResultSuccess();
    }

    void BuyUseItemFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
