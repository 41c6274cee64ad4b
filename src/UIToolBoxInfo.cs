/*
 * Shows a confirmation popup for buying a tool box again. Create stores the shop page, price and
 * two description values, then UISettings writes the formatted description and the price into
 * m_popupLabel. Rebuy and cancel are forwarded to the shop page. Only cancel also closes the popup
 * and reports Done.
 */
using UnityEngine;

public class UIToolBoxInfo : PopupBase
{
    /// <summary>
    /// The enum values index m_popupLabel, so the array must hold the description label at 0 and
    /// the gold label at 1.
    /// </summary>
    public enum eLabel
    {
        desc, gold
    }
    public UILabel[] m_popupLabel;

    static UIToolBoxInfo ms_Instance = null;
    string m_descKeyValue_1;
    string m_descKeyValue_2;
    LobbyShopPage m_shoppage;
    long m_rebuyAmt;

    public static UIToolBoxInfo Create(PopupStd.ResultHandle resultHandle, LobbyShopPage shopPage, long rebuyAmt, 
        string descKeyValue_1, string descKeyValue_2)
    {
        GameObject prefab = GameObject.Instantiate(Resources.Load("UI/Prefabs/ToolBoxBoughtInfoPopup")) as GameObject;
        GameObject popupRootNode = GameObject.FindGameObjectWithTag("Popup");

        if (popupRootNode != null)
        {
            prefab.transform.parent = popupRootNode.transform;
            prefab.transform.localPosition = new Vector3(0.0f, 0.0f, -30.0f);
            prefab.transform.localRotation = Quaternion.identity;
            prefab.transform.localScale = Vector3.one;
        }

        ms_Instance = prefab.GetComponent<UIToolBoxInfo>();
        ms_Instance.m_ResultHandle = resultHandle;
        ms_Instance.m_rebuyAmt = rebuyAmt;
        ms_Instance.m_shoppage = shopPage;
        ms_Instance.m_descKeyValue_1 = descKeyValue_1;
        ms_Instance.m_descKeyValue_2 = descKeyValue_2;

        ms_Instance.UISettings();

        return ms_Instance;
    }

    void UISettings()
    {
        // The two description values fill {0} and {1} of the localized ReBuyToolBoxMent text. The
        // amount is shown as a plain integer, so 15000 appears as "15000" with no separators.
        m_popupLabel[(int)eLabel.desc].text = string.Format( Localization.instance.Get( "ReBuyToolBoxMent" ), m_descKeyValue_1, m_descKeyValue_2 );
        m_popupLabel[(int)eLabel.gold].text = m_rebuyAmt.ToString();
    }

    void OnRebuy()
    {
        // The popup stays open here; this method does not close it after a rebuy.
        m_shoppage.ReBuyToolBoxOk();
    }

    void OnCancel()
    {
        m_shoppage.ReBuyToolBoxCancel();
        OnExitToolBoxInfo();
    }

    protected void _UIUpdate()
    {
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

    public void OnExitToolBoxInfo()
    {
        if (Glocalization.instance.spec.isDebugLog == true)
            Debug.Log("UIGlobalRankingInfoPopup On Exit Button");

        ReleaseObject();
        SendResult(PopupResult.eResultType.Done);
    }
}
