/*
 * Shows the ranking popup, refreshing its data first when needed. InitCoroutine requests class
 * info, then common data and the ranking list only when the player has a group, storing each
 * packet in GlobalRankingDataBase. After all requests succeed, it stamps the update time and
 * m_MainUI draws from the data base. When no refresh is due and updateForce is false, no request
 * is made and cached data is drawn. Any failure releases the loading overlay and closes the popup
 * through OnExit.
 */
using UnityEngine;
using System.Collections;
using Message;

public class UIGlobalRankingPopup : PopupBase
{
    public UIGlobalRankingMain m_MainUI;
    
    /// <summary>
    /// Public static handle to the latest popup. ReleaseObject destroys only this one and resets it
    /// to null.
    /// </summary>
    public static UIGlobalRankingPopup ms_Instance = null;
    public static UIGlobalRankingPopup Create(PopupStd.ResultHandle resultHandle, bool updateForce )
    {
        GameObject prefab = GameObject.Instantiate( Resources.Load( "UI/Prefabs/GlobalRankingPopup" ) ) as GameObject;
        GameObject popupRootNode = GameObject.FindGameObjectWithTag( "Popup" );
        if( popupRootNode != null )
        {
            prefab.transform.parent = popupRootNode.transform;
            // Unlike the other ranking popups, this one sits 40 right and 20 down in the root's
            // space, with z -5 instead of -100.
            prefab.transform.localPosition = new Vector3( 40.0f, -20.0f, -5.0f );
            prefab.transform.localRotation = Quaternion.identity;
            prefab.transform.localScale = Vector3.one;
        }

        ms_Instance = prefab.GetComponent<UIGlobalRankingPopup>();
        ms_Instance.m_ResultHandle = resultHandle;
        ms_Instance.Init( updateForce );

        return ms_Instance;
    }

    void Init( bool updateForce )
    {
        StartCoroutine( InitCoroutine( updateForce ) );
    }

    IEnumerator InitCoroutine( bool updateForce )
    {
        // A refresh happens when the data base reports its update time is due or the caller forces
        // one. Otherwise the coroutine goes straight to _UIUpdate.
        if( GlobalRankingDataBase.instance.isDBUpdateTime || updateForce )
        {
            Loading.Create( "Loading GlobalRanking Data" );

            // The group flag is read once here. Both group-only loops use this copy even if the
            // flag changes during the requests.
            bool isUpdateGroupList = PlayerDataBase.instance.isExistGroup;

            while( true )
            {
                yield return null;

                NetQuery.GlobalRankingInfo query = new NetQuery.GlobalRankingInfo();
                query.Build();
                NetDispatcherResult dispatcherResult = new NetDispatcherResult();

                yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, dispatcherResult ) );

                if( dispatcherResult.isNetError == true )
                {
                    Loading.ReleaseObject();
                    OnExit();
                    yield break;
                }
                if( dispatcherResult.isSuccess != true )
                {
                    Loading.ReleaseObject();
                    OnExit();
                    yield break;
                }

                NetRecive.GlobalRankingInfo packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingInfo>();
                // Class data is stored before the group requests. A later failure therefore keeps
                // the new class data while leaving the update time unchanged.
                GlobalRankingDataBase.instance.UpdateClassData( packet );
                break;
            }

            // The while loops here act as single-pass blocks. On failure, OnExit destroys the
            // popup and the coroutine ends there.
            while( isUpdateGroupList )
            {
                NetQuery.GlobalRankingCommon query = new NetQuery.GlobalRankingCommon();
                query.Build();
                NetDispatcherResult dispatcherResult = new NetDispatcherResult();

                yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, dispatcherResult ) );

                if( dispatcherResult.isNetError == true )
                {
                    Loading.ReleaseObject();
                    OnExit();
                    yield break;
                }
                if( dispatcherResult.isSuccess != true )
                {
                    Loading.ReleaseObject();
                    OnExit();
                    yield break;
                }

                NetRecive.GlobalRankingCommon packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingCommon>();
                GlobalRankingDataBase.instance.UpdateCommonData( packet );
                break;
            }

            while( isUpdateGroupList )
            {
                yield return null;

                NetQuery.GlobalRankingList query = new NetQuery.GlobalRankingList();
                query.Build();
                NetDispatcherResult dispatcherResult = new NetDispatcherResult();

                yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, dispatcherResult ) );

                if( dispatcherResult.isNetError == true )
                {
                    Loading.ReleaseObject();
                    OnExit();
                    yield break;
                }
                if( dispatcherResult.isSuccess != true )
                {
                    Loading.ReleaseObject();
                    OnExit();
                    yield break;
                }

                NetRecive.GlobalRankingList packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingList>();
                GlobalRankingDataBase.instance.UpdateGroupData( packet );
                break;
            }

            // The update time is stamped only after every request has succeeded.
            Loading.ReleaseObject();
            GlobalRankingDataBase.instance.m_LastDBUpdateTime = System.DateTime.Now;
        }

        // _UIUpdate runs on both the refreshed and the cached path. It does not run after a
        // failure, because those paths end with yield break.
        _UIUpdate();
    }

    protected void _UIUpdate()
    {
        // The group flag is read again from PlayerDataBase here, not from the copy taken before
        // the requests.
        m_MainUI.Init( GlobalRankingDataBase.instance, PlayerDataBase.instance.isExistGroup );
    }

    public static void ReleaseObject()
    {
        if ( ms_Instance == null )
            return;

        GameObject.DestroyImmediate( ms_Instance.gameObject );
        ms_Instance = null;        
    }

    public void OnExit()
    {
        // The popup is destroyed before SendResult notifies the handler, so the static handle is
        // already null by then.
        ReleaseObject();
        SendResult( PopupResult.eResultType.Done );
    }
}
