using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that collects last week's ranking reward for the player and the app friends. Its result
/// callbacks forward to the base-class handlers.
/// </summary>
public class ODGetPrevWeekRankRewardCommand : OANetCommand
{
    public void Init()
    {
    }

    public override void Execute()
    {
        Generic_HTTP.PrevWeekRankReward(gameObject, HTTP_Recv.instance.WaitForGetPrevRankReward, SocialPlatformDataBase.instance.friendDataList.appFriendList);
    }

    #region Result

    void PrevRankRewardComplelteServer()
    {
        OnNetResultSuccess();
    }

    void PrevRankRewardFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
