/*
 * Shows the class table popup. Create instantiates the prefab under the tagged popup root and
 * calls Init, which shows the loading overlay, has m_MainUI fill every row from
 * GlobalRankingDataBase.instance, then removes the overlay. No request is made, so the table
 * reflects whatever the data base already holds. OnExitRankInfo destroys the popup and reports
 * Done.
 */
using UnityEngine;
using Message;

public class UIGlobalRankingInfoPopup : PopupBase
{
    public UIGlobalRankingInfoMain m_MainUI;

    static UIGlobalRankingInfoPopup ms_Instance = null;

    public static UIGlobalRankingInfoPopup Create(PopupStd.ResultHandle resultHandle)
    {
        GameObject prefab = GameObject.Instantiate(Resources.Load("UI/Prefabs/UIGlobalRankInfoPopup")) as GameObject;
        GameObject popupRootNode = GameObject.FindGameObjectWithTag("Popup");

        if (popupRootNode != null)
        {
            prefab.transform.parent = popupRootNode.transform;
            prefab.transform.localPosition = new Vector3(0.0f, 0.0f, -100.0f);
            prefab.transform.localRotation = Quaternion.identity;
            prefab.transform.localScale = Vector3.one;
        }

        ms_Instance = prefab.GetComponent<UIGlobalRankingInfoPopup>();
        ms_Instance.m_ResultHandle = resultHandle;
        ms_Instance.Init();

        return ms_Instance;
    }
    void Init()
    {
        // The overlay is created and released within the same synchronous call, with no yield
        // between them.
        Loading.Create("InitUIGlobalRankingInfoPopup");

        _UIUpdate();

        Loading.ReleaseObject();
    }

    protected void _UIUpdate()
    {
        if (Glocalization.instance.spec.isDebugLog == true)
        {
            Debug.Log("GlobalRankingInfoPopup _UIUpdate()");
        }
        m_MainUI.Init(GlobalRankingDataBase.instance);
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

    void OnExitRankInfo()
    {
        if (Glocalization.instance.spec.isDebugLog == true)
            Debug.Log("UIGlobalRankingInfoPopup On Exit Button");

        // ReleaseObject clears ms_Instance before SendResult notifies the handler.
        ReleaseObject();
        SendResult(PopupResult.eResultType.Done);
    }
}
