/*
 * Shows the ranking reward result. InitCoroutine runs only while
 * PlayerDataBase.instance.isRewardCompleteFlag is false. It requests and stores common data, then
 * requests the ranking result, applies and logs the reward point, sets the flag and has m_MainUI
 * display the stored reward data. Once the flag is set, a later popup skips both requests. A
 * refused result request closes the popup, first showing the raw error code in a Done popup for
 * every code but one.
 */
using UnityEngine;
using System.Collections;
using Message;

public class UIGlobalRankingResultPopup : PopupBase
{
    public UIGlobalRankResultMain m_MainUI;

    static UIGlobalRankingResultPopup ms_Instance = null;

    public static UIGlobalRankingResultPopup Create(PopupStd.ResultHandle resultHandle)
    {
        GameObject prefab = GameObject.Instantiate(Resources.Load("UI/Prefabs/GlobalRankingResultPopup")) as GameObject;
        GameObject popupRootNode = GameObject.FindGameObjectWithTag("Popup");

        if (popupRootNode != null)
        {
            prefab.transform.parent = popupRootNode.transform;
            prefab.transform.localPosition = new Vector3(0.0f, 0.0f, -100.0f);
            prefab.transform.localRotation = Quaternion.identity;
            prefab.transform.localScale = Vector3.one;
        }

        ms_Instance = prefab.GetComponent<UIGlobalRankingResultPopup>();
        ms_Instance.m_ResultHandle = resultHandle;
        ms_Instance.Init();

        return ms_Instance;
    }
    
    void Init()
    {
        StartCoroutine(InitCoroutine());
    }

    IEnumerator InitCoroutine()
    {
        // The flag is copied once. The loop body always ends in break, so the loop runs at most
        // once.
        bool isRewardCompleteFlag = PlayerDataBase.instance.isRewardCompleteFlag;
        if (Glocalization.instance.spec.isDebugLog == true)
            Debug.Log("isRewardCompleteFlag : " + isRewardCompleteFlag);
        while (!isRewardCompleteFlag)
        {
            NetQuery.GlobalRankingCommon queryCommon = new NetQuery.GlobalRankingCommon();
            queryCommon.Build();

            if (Glocalization.instance.spec.isDebugLog == true)
                Debug.Log("LobbyRank_GlobalRankPage Step 4");


            NetDispatcherResult dispatcherResult = new NetDispatcherResult();
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(queryCommon, dispatcherResult));
            if (Glocalization.instance.spec.isDebugLog == true)
                Debug.Log("LobbyRank_GlobalRankPage Step 5");

            if (dispatcherResult.isNetError == true)
            {
                break;
            }
            if (dispatcherResult.isSuccess != true)
            {
                break;
            }

            NetRecive.GlobalRankingCommon Commonpacket = dispatcherResult.GetReciveData<NetRecive.GlobalRankingCommon>();
            // The common data is stored first. _UpdatePoint and _UIUpdate later read m_RewardData
            // and m_eClassType from the data base's common data.
            GlobalRankingDataBase.instance.UpdateCommonData(Commonpacket);
            NetQuery.GlobalRankingResult query = new NetQuery.GlobalRankingResult();
            query.Build();

            // A fresh result object keeps the outcome of the common request out of the result
            // check.
            dispatcherResult = new NetDispatcherResult();

            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));

            if (dispatcherResult.isNetError == true)
            {
                OnExitResult();
                break;
            }
            if (dispatcherResult.isSuccess != true)
            {
                // With this one code the popup closes quietly. Any other refusal first shows the
                // error code string itself, not a localized text, as the message.
                if (dispatcherResult.errorCode == "SVC_8013")
                {
                    OnExitResult();
                }
                else
                {
                    PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, dispatcherResult.errorCode);
                    OnExitResult();
                }
                break;
            }

            NetRecive.GlobalRankingResult ResultPacket = dispatcherResult.GetReciveData<NetRecive.GlobalRankingResult>();

            // The reward is applied before _UIUpdate. The complete flag is set even when
            // _UpdatePoint returns early for a missing class entry.
            _CompleteRewardByServer(ResultPacket);
            if (Glocalization.instance.spec.isDebugLog == true)
                Debug.Log("GlobalRankingResult OK!");
            _UIUpdate();
            break;
        }
    }

    protected void _UIUpdate()
    {
        m_MainUI.Init(GlobalRankingDataBase.instance.GetCommonData().m_RewardData, false);
    }

    public static void ReleaseObject()
    {
        if ( ms_Instance == null )
            return;

        if( Glocalization.instance.spec.isDebugLog == true )
            Debug.Log("ReleaseObject");
        GameObject.DestroyImmediate(ms_Instance.gameObject);
        ms_Instance = null;        
    }

    void OnExitResult()
    {
        if (Glocalization.instance.spec.isDebugLog == true)
            Debug.Log("UIGlobalRankingResultPopup On Exit Button");

        // Here SendResult comes before ReleaseObject, so the handler runs while the popup still
        // exists.
        SendResult(PopupResult.eResultType.Done);

        ReleaseObject();
    }

    void _CompleteRewardByServer(NetRecive.GlobalRankingResult packet)
    {
        _UpdatePoint(packet);
        PlayerDataBase.instance.isRewardCompleteFlag = true;
    }

    void _UpdatePoint(NetRecive.GlobalRankingResult packet)
    {
        // The current point is set to the packet's reward quantity. A missing class entry below
        // skips only the log, not this assignment.
        GlobalRankingDataBase.instance.GetCommonData().m_MyCurrentPoint = packet.rewardQuantity;

        //보상 로그 작성
        GlobalRankingCommonData commonData = GlobalRankingDataBase.instance.GetCommonData();
        GlobalRankingDefine.eClassType rewardClassType = commonData.m_RewardData.m_LastWeekMyClassNo;
        GlobalRankingDefine.eClassType myCurrentClassType = commonData.m_eClassType;
        GlobalRankingClassData gData = GlobalRankingDataBase.instance.GetClassData(rewardClassType);
        if(gData == null)
        {
            return;
        }
        int wolrdRankingPoint = gData.m_RewardQuantity;
        // Both class values are logged one lower than their eClassType value, so a class stored as
        // 3 is logged as 2. The logged point is the reward quantity configured for last week's
        // class, not the value from the packet.
        Generic_HTTP_Log.EventGlobalRankLastWeekReward("004", ((int)rewardClassType - 1), ((int)myCurrentClassType - 1), wolrdRankingPoint);
    }
}
