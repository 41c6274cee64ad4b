/*
 * Two-choice popup built on the shared single-instance pattern: Create replaces any open copy,
 * places it under the Popup-tagged object and keeps the result handle. Unlike the Done-only
 * popups, it reports Cancel from OnExit and Ok from BuyOk, destroying itself after either.
 */
using UnityEngine;

public class GotyaNoneBuyUser : PopupBase
{
    #region public
    # region enum

    #endregion

    # region GlobalUI
    private static GotyaNoneBuyUser ms_Instance = null;
    public static GotyaNoneBuyUser Create(PopupStd.ResultHandle resultHandle)
    {
        ReleaseObject();

        GameObject Obj = GameObject.Instantiate(Resources.Load("UI/Prefabs/GotyaNoneBuyUser")) as GameObject;

        // 부모 설정..
        GameObject parentObj = GameObject.FindGameObjectWithTag("Popup");
        // Without a Popup-tagged parent the prefab keeps its own transform at the scene root.
        if (parentObj != null)
        {
            Obj.transform.parent = parentObj.transform;
            Obj.transform.localPosition = new Vector3(0f, 0f, -5f);
            Obj.transform.localRotation = Quaternion.identity;
            Obj.transform.localScale = Vector3.one;
        }

        ms_Instance = Obj.GetComponent<GotyaNoneBuyUser>();
        ms_Instance.m_ResultHandle = resultHandle;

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
        SendResult(PopupResult.eResultType.Cancel);
        ReleaseObject();
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void BuyOk() 
    {
        // Reports Ok before ReleaseObject destroys the object, so the caller learns the choice
        // while the popup still exists.
        SendResult(PopupResult.eResultType.Ok);
        ReleaseObject();
    }
    #endregion

    #endregion
}
