/*
 * Runs the ranking roulette popup. Create loads the prefab, attaches it under the tagged popup
 * root and starts InitGotyaMainCoroutine, which fetches roulette info, stores it in
 * GlobalRankingDataBase and has m_GotyaMain build its resources. InitGotyaResultCoroutine is a
 * separate public step: it requests a spin result, logs the reward, updates the player's current
 * point and passes the packet to m_GotyaMain. A network error or refused request in either
 * coroutine closes the popup through OnExitGotya, which destroys the object and reports Done to
 * the result handler.
 */
using UnityEngine;
using System.Collections;
using Message;
using RouletteDefine;

public class UIGlobalRankingGotyaPopup : PopupBase
{
    /// <summary>
    /// Holds the most recent popup made by Create, which overwrites it. ReleaseObject can only
    /// destroy this latest one, and the field is null again after release.
    /// </summary>
    public static UIGlobalRankingGotyaPopup ms_Instance = null;

    public GlobalRankingGotyaMain m_GotyaMain;

    public static UIGlobalRankingGotyaPopup Create( PopupStd.ResultHandle resultHandle )
    {
        GameObject prefab = GameObject.Instantiate( Resources.Load( "UI/Prefabs/GlobalRankingGotyaPopup" ) ) as GameObject;
        GameObject popupRootNode = GameObject.FindGameObjectWithTag( "Popup" );
        // Without an object tagged Popup, the instance keeps its prefab transform at the scene
        // root. With one, it sits at the root's origin at z -100 in local space.
        if( popupRootNode != null )
        {
            prefab.transform.parent = popupRootNode.transform;
            prefab.transform.localPosition = new Vector3( 0.0f, 0.0f, -100.0f );
            prefab.transform.localRotation = Quaternion.identity;
            prefab.transform.localScale = Vector3.one;
        }

        ms_Instance = prefab.GetComponent<UIGlobalRankingGotyaPopup>();
        ms_Instance.m_ResultHandle = resultHandle;
        ms_Instance.Init();

        return ms_Instance;
    }

    void Init()
    {
        if (Glocalization.instance.spec.isDebugLog == true)
            Debug.Log("■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■■UIGlobalRankingGotyaPopup");

        StartCoroutine(InitGotyaMainCoroutine());
    }

    IEnumerator InitGotyaMainCoroutine()
    {
        // The loop runs once because every path ends in break, so it works as a block that can be
        // left early. The leading yield delays the request by a frame.
        while (true)
        {
            yield return null;

            NetQuery.GlobalRankingGotyaInfo query = new NetQuery.GlobalRankingGotyaInfo();
            query.Build();
            NetDispatcherResult dispatcherResult = new NetDispatcherResult();

            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));

            // Network errors and server refusals are handled alike: the popup closes and the
            // coroutine stops without touching stored data.
            if (dispatcherResult.isNetError == true)
            {
                OnExitGotya();
                break;
            }
            if (dispatcherResult.isSuccess != true)
            {
                OnExitGotya();
                break;
            }

            NetRecive.GlobalRankingGotyaInfo packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingGotyaInfo>();
            GlobalRankingDataBase.instance.UpdateGotyaData(packet);

            _UIUpdateRouletteResource();

            Loading.ReleaseObject();
            break;
        }
    }

    public IEnumerator InitGotyaResultCoroutine()
    {
        while (true)
        {
            yield return null;

            NetQuery.GlobalRankingRouletteResult query = new NetQuery.GlobalRankingRouletteResult();
            // The first argument is a fixed 1. The second identifies the player by the game server
            // user id from SocialPlatformDataBase.
            query.Build(1, SocialPlatformDataBase.instance.userData.gameServerUserID);
            NetDispatcherResult dispatcherResult = new NetDispatcherResult();

            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));

            if (dispatcherResult.isNetError == true)
            {
                OnExitGotya();
                break;
            }
            if (dispatcherResult.isSuccess != true)
            {
                // Only this one error code shows a localized message in a Done popup before
                // closing. Any other refusal closes silently.
                if( dispatcherResult.errorCode == "SVC_8017" )
                {
                    string errMsg = Localization.instance.Get( dispatcherResult.errorCode );
                    PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, errMsg );
                }
                OnExitGotya();

                break;
            }

            NetRecive.GlobalRankingRouletteResult packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingRouletteResult>();

            _CompleteRewardByServer(packet);
            _UIUpdateRouletteResult(packet);
            break;
        }
    }

    protected void _UIUpdateRouletteResource()
    {
        m_GotyaMain.InitResource();
    }

    protected void _UIUpdateRouletteResult(NetRecive.GlobalRankingRouletteResult packet)
    {
        m_GotyaMain.InitResult(packet);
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

    void OnExitGotya()
    {
        if (Glocalization.instance.spec.isDebugLog == true)
            Debug.Log("UIGlobalRankingGotyaPopup On Exit Button");

        ReleaseObject();
        SendResult(PopupResult.eResultType.Done);
    }

    void _CompleteRewardByServer(NetRecive.GlobalRankingRouletteResult packet)
    {
        _SendLog(packet);
        // The player's point is replaced by the server's remainPoint rather than decremented
        // locally. The log in _SendLog is sent before this assignment.
        GlobalRankingDataBase.instance.GetCommonData().m_MyCurrentPoint = packet.remainPoint;
    }

    void _SendLog(NetRecive.GlobalRankingRouletteResult packet)
    {
        // The logged cost is the deduct point of the NormalGotya group. Gold and trophy amounts
        // are cast to int for the log call.
        GlobalRankingGotyaData.ProductGroup data = GlobalRankingDataBase.instance.GetGotyaData().GetGroupData(GlobalRankingDefine.eRouletteType.NormalGotya);
        Generic_HTTP_Log.EventGlobalRankRulletReward("005", data.m_deductPoint, packet.productNo, (int)packet.getGold, (int)packet.getTrophy);
    }
}
