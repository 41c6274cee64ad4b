using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that requests this week's ranking of the player and the app friends. Its result
/// callbacks forward to the base-class handlers.
/// </summary>
public class ODGetRankListCommand : OANetCommand
{
    public void Init()
    {
    }

    public override void Execute()
    {
        Generic_HTTP.RankList(gameObject, HTTP_Recv.instance.WaitForGetRank, SocialPlatformDataBase.instance.friendDataList.appFriendList);
    }

    #region Result

    void GetRankComplelte()
    {
        OnNetResultSuccess();
    }

    void FailedGetRank(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
