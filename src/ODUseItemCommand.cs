using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that reports the use of an item. The item code is the server's number. Its result
/// callbacks forward to the base-class handlers.
/// </summary>
public class ODUseItemCommand : OANetCommand
{
    private CRSystem.eItemCode m_ItemCode;

    public void Init(CRSystem.eItemCode itemCode)
    {
        m_ItemCode = itemCode;
    }

    public override void Execute()
    {
        Generic_HTTP.UseItem(gameObject, HTTP_Recv.instance.WaitForUseItem, (long)m_ItemCode);
    }

    #region Result

    void UseItemCompleteServer()
    {
        OnNetResultSuccess();
    }

    void UseItemFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    #endregion
}
