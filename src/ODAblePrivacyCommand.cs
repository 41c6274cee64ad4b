using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that agrees or not to show the profile to others. Its result callbacks forward to the
/// base-class handlers.
/// </summary>
public class ODAblePrivacyCommand : OANetCommand
{
    private bool m_IsAgreement;

    public void Init(bool isAgreement)
    {
        m_IsAgreement = isAgreement;
    }

    public override void Execute()
    {
        Generic_HTTP.AblePrivacyAgree(gameObject, HTTP_Recv.instance.WaitForPrivacyAgreeSetting, m_IsAgreement);
    }

    #region Result

    void PrivacyAgreeCompleteServer()
    {
        OnNetResultSuccess();
    }

    void PrivacyAgreeFailServer()
    {
        OnNetResultFail(string.Empty);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
