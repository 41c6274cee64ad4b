/*
 * Popup that shows the player's rank and value for one award category, with at most one copy
 * tracked in a static field. Create destroys any open copy, instantiates the prefab and places it
 * under the Popup-tagged object. It then stores the numbers and hands them to m_MyInfo for
 * display. OnExit reports Done and destroys it.
 */
using UnityEngine;

public class ChaChaAwardsMyInfoPop : PopupBase
{
    private int rankNum;
    private int iValue;
    
    public ChaChaAwardsMyInfo m_MyInfo;

    #region public
    # region enum
    #endregion

    # region GlobalUI
    private static ChaChaAwardsMyInfoPop ms_Instance = null;
    public static ChaChaAwardsMyInfoPop Create(int rankNum, int iValue, ChaChaAwards.eAwards awardsType)
    {
        ReleaseObject();

        GameObject Obj = GameObject.Instantiate(Resources.Load("UI/Prefabs/ChaChaAwardsMyInfoPop")) as GameObject;

        // 부모 설정..
        GameObject parentObj = GameObject.FindGameObjectWithTag("Popup");
        // Without a Popup-tagged object the popup stays at the scene root with the prefab's own
        // transform.
        if (parentObj != null)
        {
            Obj.transform.parent = parentObj.transform;
            // Uses -50 on z, where the other popups in this set use -5.
            Obj.transform.localPosition = new Vector3(0f, 0f, -50f);
            Obj.transform.localRotation = Quaternion.identity;
            Obj.transform.localScale = Vector3.one;
        }

        ms_Instance = Obj.GetComponent<ChaChaAwardsMyInfoPop>();
        ms_Instance.rankNum = rankNum;
        ms_Instance.iValue = iValue;
        // m_MyInfo must be assigned on the prefab; it receives the values straight away, before
        // Create returns.
        ms_Instance.m_MyInfo.initMyInfo(rankNum, iValue, awardsType);

        return ms_Instance;
    }

    public static void ReleaseObject()
    {
        if (ms_Instance == null)
            return;

        GameObject.DestroyImmediate(ms_Instance.gameObject);
        ms_Instance = null;
    }
    #endregion

    #region CallBackEvent
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnExit()
    {
        SendResult(PopupResult.eResultType.Done);
        ReleaseObject();
    }
    #endregion

    #endregion
}
