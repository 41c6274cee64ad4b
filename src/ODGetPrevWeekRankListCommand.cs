using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that requests last week's ranking of the player and the app friends. Its result
/// callbacks forward to the base-class handlers.
/// </summary>
public class ODGetPrevWeekRankListCommand : OANetCommand
{
    public void Init()
    {
    }

    public override void Execute()
    {
        Generic_HTTP.PrevWeekRankUnity(gameObject, HTTP_Recv.instance.WaitForGetPrevRank, SocialPlatformDataBase.instance.friendDataList.appFriendList);
    }

    #region Result

    void PrevRankComplelteServer()
    {
        OnNetResultSuccess();
    }

    void PrevRankFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
