using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that invites a friend who does not play yet, under the key the invite records use. Its
/// result callbacks forward to the base-class handlers.
/// </summary>
public class ODInviteCommand : OANetCommand
{
    private SocialPlatformData.SocialPlatformNoneAppFriendData m_FriendData;

    public void Init(SocialPlatformData.SocialPlatformNoneAppFriendData friendData)
    {
        m_FriendData = friendData;
    }

    public override void Execute()
    {
        Generic_HTTP.Invite(gameObject, HTTP_Recv.instance.WaitForInvite, m_FriendData.GetInviteUserKey());
    }

    #region Result

    void InviteRecvCompleteServer()
    {
        OnNetResultSuccess();
    }

    void InviteRecvFailServer(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void InviteRecvNetError()
    {
        OnNetError();
    }

    #endregion
}
