/*
 * Shows a static help popup. Create instantiates the prefab under the tagged popup root, 20 units
 * up, and records it in ms_Instance. Init calls _UIUpdate, which does nothing, so the prefab
 * content is shown as is. OnExitRankInfo destroys the object and reports Done to the result
 * handler.
 */
using UnityEngine;
using Message;
using RouletteDefine;

public class UIGlobalRankingHelpPopup : PopupBase
{
    static UIGlobalRankingHelpPopup ms_Instance = null;

    public static UIGlobalRankingHelpPopup Create(PopupStd.ResultHandle resultHandle)
    {
        GameObject prefab = GameObject.Instantiate(Resources.Load( "UI/Prefabs/UIGlobalRankHelpPopup" ) ) as GameObject;
        GameObject popupRootNode = GameObject.FindGameObjectWithTag("Popup");

        if (popupRootNode != null)
        {
            prefab.transform.parent = popupRootNode.transform;
            prefab.transform.localPosition = new Vector3(0.0f, 20.0f, -100.0f);
            prefab.transform.localRotation = Quaternion.identity;
            prefab.transform.localScale = Vector3.one;
        }

        ms_Instance = prefab.GetComponent<UIGlobalRankingHelpPopup>();
        ms_Instance.m_ResultHandle = resultHandle;
        ms_Instance.Init();

        return ms_Instance;
    }
    void Init()
    {
        _UIUpdate();
    }

    protected void _UIUpdate()
    {
    }

    public static void ReleaseObject()
    {
        if ( ms_Instance == null )
            return;

        GameObject.DestroyImmediate(ms_Instance.gameObject);
        ms_Instance = null;        
    }

    /// <summary>
    /// Destruction comes before SendResult, so the handler runs after ms_Instance is already null.
    /// </summary>
    void OnExitRankInfo()
    {
        ReleaseObject();
        SendResult(PopupResult.eResultType.Done);
    }
}
