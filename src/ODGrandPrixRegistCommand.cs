using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that enters the last race into the grand prix with the given car. Score, cha-cha count,
/// gold, destroyed cars and distance (reported doubled, as everywhere) are the player's. Its result
/// callbacks forward to the base-class handlers.
/// </summary>
public class ODGrandPrixRegistCommand : OANetCommand
{
    private int m_CarIndex;

    public void Init(int carIndex)
    {
        m_CarIndex = carIndex;
    }

    public override void Execute()
    {
        Generic_HTTP.GrandPrixRegist(gameObject, HTTP_Recv.instance.WaitForGrandPrixRegist, m_CarIndex
            , Player.instance.totalResultScore, Player.instance.chaCount, Player.instance.coin
            , Player.instance.destroyCount, (int)(Player.instance.moveDistance * 2));
    }

    #region Result

    void CompleteGranPrixRegistServer()
    {
        OnNetResultSuccess();
    }

    void FailGrandPrixRegistServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
