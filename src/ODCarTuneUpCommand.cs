using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that tunes one stat of a car. The server numbers the stats from 1 in eTurningType order.
/// Its result callbacks forward to the base-class handlers.
/// </summary>
public class ODCarTuneUpCommand : OANetCommand
{
    private long m_CarSeq;
    private CRSystem.eTurningType m_TurningType;

    public void Init(long carSeq, CRSystem.eTurningType turningType)
    {
        m_CarSeq = carSeq;
        m_TurningType = turningType;
    }

    public override void Execute()
    {
        Generic_HTTP.Tune(gameObject, HTTP_Recv.instance.WaitForTuneCar, m_CarSeq, (int)m_TurningType + 1);
    }

    #region Result

    void TuneCompleteServer()
    {
        OnNetResultSuccess();
    }

    void TuneFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
