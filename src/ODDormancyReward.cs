using System.NClt.Events;
using System.NClt.Mvc;
using UnityEngine;

/// <summary>
/// Command that takes the reward for a returning player: a car, or gold. Its result callbacks
/// forward to the base-class handlers.
/// </summary>
public class ODDormancyReward : OANetCommand
{
    private CRSystem.eDormancyRewardType m_RewardType;
    private int m_CarIndex;

    public void Init(CRSystem.eDormancyRewardType rewardType, int carIndex)
    {
        m_RewardType = rewardType;
        m_CarIndex = carIndex;
    }

    public override void Execute()
    {
        Generic_HTTP.DormancyReward(gameObject, HTTP_Recv.instance.WaitForDormancyReward, m_RewardType, m_CarIndex);
    }

    #region Result

    void OnComplateServerDormancyReward()
    {
        OnNetResultSuccess();
    }

    void OnFailServerDormancyReward(string errorCode)
    {
        OnNetResultFail(errorCode);
    }

    void NetworkError()
    {
        OnNetError();
    }

    #endregion
}
