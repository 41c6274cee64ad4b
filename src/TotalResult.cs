/*
 * Runs the total result panel once per instance. It fills the score list and gold amount, then
 * asks the server for the boss result. CompletedBossResult applies the reply: it shows the parts
 * reward, updates each boss's attack count and open state, and raises unlock notices. The return
 * handlers use the same lobby-exit steps as ReturnMenu without its debug log.
 */
using System;
using System.Collections;
using UnityEngine;

public class TotalResult : MonoBehaviour
{
    public TotalScoreList m_TotalScoreList;

    public UILabel m_HaveGold;

    public PartsRewardPop m_PartsRewardPop;

    public BossUnlockNoticePop m_BossUnlockNoticePop;

    /// <summary>
    /// ResultManager can call ShowTotalResult on each switch to this view; this flag keeps the
    /// score rows from being built twice and the server query from being sent twice.
    /// </summary>
    private bool m_FirstInit = true;

    public void ShowTotalResult()
    {
        if (this.m_FirstInit)
        {
            this.m_FirstInit = false;
            this.InitTotalResult();
        }
    }

    private void InitTotalResult()
    {
        this.m_TotalScoreList.InitTotalScoreList();
        this.SetHaveGold();
        base.StartCoroutine(this.GameServer_BossResult());
    }

    private void SetHaveGold()
    {
        this.m_HaveGold.text = PlayerDataBase.instance.goldAmount.ToString();
    }

    private void OnReturnShop(GameObject sender)
    {
        this.ReturnLobby(sender, CRSystem.eLobbyTabPage.ShopPage);
    }

    private void OnReturnRanking(GameObject sender)
    {
        this.ReturnLobby(sender, CRSystem.eLobbyTabPage.RankPage);
    }

    private void OnReturnMyCarHouse(GameObject sender)
    {
        this.ReturnLobby(sender, CRSystem.eLobbyTabPage.MyCarHousePage);
    }

    protected void ReturnLobby(GameObject sender, CRSystem.eLobbyTabPage eLobbyTabPageType)
    {
        GameObject popupCamera = GameObject.FindGameObjectWithTag("Popup");
        FadeEffect.Shot(popupCamera, Color.black, 0f, 1f, 1f, false);
        Player.instance.Clear();
        CRSystem.instance.lobbyTabPage = eLobbyTabPageType;

        UIButton component = sender.GetComponent<UIButton>();
        if (component != null)
        {
            Time.timeScale = 1f;
            component.isEnabled = false;
        }

        if (DriverDataBase.inst.randomDriverdata.isHave && DriverDataBase.inst.randomDriverdata.isAttached)
        {
            DriverDataBase.inst.randomDriverdata.Clear();
            int num = CRSystem.instance.GetMainDriverEquipClientIndex();
            Player.instance.driverNo = num;
        }

        GC.Collect();
        Application.LoadLevel("Lobby");
    }

    private IEnumerator GameServer_BossResult()
    {
        // The boss score is copied into bossResultPoint before the query is built.
        Player.instance.bossResultPoint = Player.instance.bossScore;
        Loading.Create("ResourceLoading", new object[0]);

        NetQuery.BossResult query = new NetQuery.BossResult();
        query.Build();

        NetDispatcherResult netResult = new NetDispatcherResult();
        // Waits for the dispatch to finish; netResult is filled in before the loading overlay is
        // released, whether or not the request succeeded.
        yield return base.StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, true));

        Loading.ReleaseObject();

        // On failure nothing from the server is applied.
        if (netResult.isSuccess)
        {
            NetRecive.BossResult packet = netResult.GetReciveData<NetRecive.BossResult>();
            this.CompletedBossResult(packet);
        }
    }

    private void CompletedBossResult(NetRecive.BossResult packet)
    {
        if (packet.starRewardFlag)
        {
            this.m_PartsRewardPop.InitPartReward(packet);
        }

        // The same index i selects both the packet's entry and BossDataBase's boss, so both must
        // list bosses in the same order.
        int count = packet.bossWinInfoCount;
        for (int i = 0; i < count; i++)
        {
            BossData bossData = BossDataBase.instance.GetBossData(i);
            bossData.attackNum = packet.GetCurPoint(i);

            CarDynamicData unlockCarData = CarInfoManager.instance.GetCarDataByIndex(bossData.unlockRewardCar);
            // Notifies only when the boss was closed before this result, the server now reports
            // the unlock, and the car is not yet marked. Marking the car keeps the notice from
            // showing again. The key is the boss name plus "_RewardCar".
            if (!bossData.isOpen && packet.GetUnlockMissionFlag(i) && !unlockCarData.IsComplateMission)
            {
                unlockCarData.IsComplateMission = true;
                string key = string.Format("{0}_RewardCar", bossData.name);
                this.m_BossUnlockNoticePop.UnlockNotice(key);
            }

            // Updated after the check above, so the check still sees the previous open state.
            bossData.isOpen = packet.GetUnlockMissionFlag(i);
        }

        // The promotion flag is logged only when it is true.
        if (packet.promotionFlag)
        {
            Generic_HTTP_Log.PromotionFlag(packet.promotionFlag);
        }
    }
}
