/*
 * Same single-instance pattern as the other award popups, for the ChaChaAwardsResultPopup prefab.
 * Create closes any open copy, places the new one under the Popup-tagged object and keeps the
 * caller's result handle; OnExit reports Done and closes it.
 */
using UnityEngine;

public class ChaChaAwardsResultPop : PopupBase
{
    #region public
    # region enum

    #endregion

    # region GlobalUI
    private static ChaChaAwardsResultPop ms_Instance = null;
    public static ChaChaAwardsResultPop Create(PopupStd.ResultHandle resultHandle)
    {
        ReleaseObject();

        GameObject Obj = GameObject.Instantiate(Resources.Load("UI/Prefabs/ChaChaAwardsResultPopup")) as GameObject;

        // 부모 설정..
        GameObject parentObj = GameObject.FindGameObjectWithTag("Popup");
        // If no object carries the Popup tag, the new popup keeps the prefab's transform at the
        // scene root.
        if (parentObj != null)
        {
            Obj.transform.parent = parentObj.transform;
            Obj.transform.localPosition = new Vector3(0f, 0f, -5f);
            Obj.transform.localRotation = Quaternion.identity;
            Obj.transform.localScale = Vector3.one;
        }

        ms_Instance = Obj.GetComponent<ChaChaAwardsResultPop>();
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
        // The result is sent before ReleaseObject, because ReleaseObject destroys this object
        // immediately.
        SendResult(PopupResult.eResultType.Done);
        ReleaseObject();
    }
    #endregion

    #endregion
}
