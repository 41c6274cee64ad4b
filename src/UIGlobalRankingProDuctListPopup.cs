/*
 * Shows the ranking product list. Init starts a coroutine that wraps a single
 * GlobalRankingProductList request in the loading overlay and hands the received packet to
 * m_MainUI. A network error or refused request closes the popup. The exception is one specific
 * error code, after which the popup stays open with its list unfilled. The static ms_Instance
 * tracks the most recent popup for ReleaseObject.
 */
using UnityEngine;
using System.Collections;
using Message;
using RouletteDefine;

public class UIGlobalRankingProDuctListPopup : PopupBase
{
    public GlobalRankingProductList m_MainUI;

    static UIGlobalRankingProDuctListPopup ms_Instance = null;

    public static UIGlobalRankingProDuctListPopup Create(PopupStd.ResultHandle resultHandle)
    {
        GameObject prefab = GameObject.Instantiate(Resources.Load("UI/Prefabs/GlobalRankingProductListPopup")) as GameObject;
        GameObject popupRootNode = GameObject.FindGameObjectWithTag("Popup");

        if (popupRootNode != null)
        {
            prefab.transform.parent = popupRootNode.transform;
            // Placed at z -400 in the popup root's space, a larger offset than the -100 used by
            // most of the other ranking popups.
            prefab.transform.localPosition = new Vector3(0.0f, 0.0f, -400.0f);
            prefab.transform.localRotation = Quaternion.identity;
            prefab.transform.localScale = Vector3.one;
        }

        ms_Instance = prefab.GetComponent<UIGlobalRankingProDuctListPopup>();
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
        while (true)
        {
            Loading.Create("GlobalRankingProductList");
            NetQuery.GlobalRankingProductList query = new NetQuery.GlobalRankingProductList();
            query.Build();
            NetDispatcherResult dispatcherResult = new NetDispatcherResult();

            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));
            // The overlay is released as soon as the request returns, before the result is
            // checked, so every path continues without it.
            Loading.ReleaseObject();

            if (dispatcherResult.isNetError == true )
            {
                OnExitResult();
                break;
            }
            if (dispatcherResult.isSuccess != true)
            {
                if( dispatcherResult.errorCode == "SVC_8018" )
                {
                    break;
                }
                OnExitResult();
                break;
            }

            NetRecive.GlobalRankingProductList packet = dispatcherResult.GetReciveData<NetRecive.GlobalRankingProductList>();
            _UIUpdate(packet);
            break;
        }
    }

    protected void _UIUpdate(NetRecive.GlobalRankingProductList reciveData)
    {
        m_MainUI.Init(reciveData);
    }

    public static void ReleaseObject()
    {
        if (ms_Instance == null)
            return;

        if (Glocalization.instance.spec.isDebugLog == true)
            Debug.Log("ReleaseObject");
        GameObject.DestroyImmediate(ms_Instance.gameObject);
        ms_Instance = null;
    }

    public void OnExitResult()
    {
        if (Glocalization.instance.spec.isDebugLog == true)
            Debug.Log("UIGlobalRankingResultPopup On Exit Button");

        // Unlike most popups here, SendResult runs first, so the handler is called while
        // ms_Instance still refers to the live object.
        SendResult(PopupResult.eResultType.Done);
        ReleaseObject();
    }
}
