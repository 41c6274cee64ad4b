using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that sets the boast switch. The value goes out as the boastReject flag, which is what
/// the option screen passes. Its result callbacks forward to the base-class handlers.
/// </summary>
public class ODAbleBoastCommand : OANetCommand
{
    private bool m_IsReject;

    public void Init(bool isReject)
    {
        m_IsReject = isReject;
    }

    public override void Execute()
    {
        Generic_HTTP.AbleBoast(gameObject, HTTP_Recv.instance.WatitForBoastAble, m_IsReject);
    }

    #region Result

    void BoastAbleCompleteServer()
    {
        OnNetResultSuccess();
    }

    void BoastAbleFailServer()
    {
        OnNetResultFail(string.Empty);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
