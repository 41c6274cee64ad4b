/*
 * Notice popup for the returning-player event that shows the three car gift icons and has only an
 * OK button. Create replaces any open copy, places it under the Popup-tagged object, stores the
 * result handle and calls Init to set the icons before returning. OnOK reports Done and destroys
 * it.
 */
using UnityEngine;

public class ComeBackUserEventNotify : PopupBase
{
    #region public
    # region enum
    /// <summary>
    /// A separate copy of ComeBackUserEvent.eGift; only the first three names are used, as sprite
    /// name prefixes, and changing one enum does not change the other.
    /// </summary>
    public enum eGift
    {
        GTR = 0,
        hummer,
        choper,
        gold,

        MaxCount
    }
    #endregion

    #region member
    public UISprite[] spriteImg;
    #endregion

    #region GlobalUI
    private static ComeBackUserEventNotify ms_Instance = null;
    public static ComeBackUserEventNotify Create(PopupStd.ResultHandle resultHandle)
    {
        ReleaseObject();

        GameObject Obj = GameObject.Instantiate(Resources.Load("UI/Prefabs/ComeBackUserEventNotifyPop")) as GameObject;

        // 부모 설정..
        GameObject parentObj = GameObject.FindGameObjectWithTag("Popup");
        if (parentObj != null)
        {
            Obj.transform.parent = parentObj.transform;
            Obj.transform.localPosition = new Vector3(0f, 0f, -5f);
            Obj.transform.localRotation = Quaternion.identity;
            Obj.transform.localScale = Vector3.one;
        }

        ms_Instance = Obj.GetComponent<ComeBackUserEventNotify>();
        ms_Instance.m_ResultHandle = resultHandle;

        ms_Instance.Init();
        return ms_Instance;
    }

    void Init()
    {
        for (int i = 0; i < 3; i++)
        {
            // The atlas is requested on every pass; i = 2 gives the sprite "choper_A", and
            // spriteImg needs at least three entries.
            spriteImg[i].atlas = AssetBundleManager.instance.GetResourceUIAtlas("Atlas_CarIcon", "Atlas_CarIcon");
            spriteImg[i].spriteName = string.Format("{0}_A", (eGift)i);
        }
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
    private void OnOK()
    {
        SendResult(PopupResult.eResultType.Done);
        ReleaseObject();
    }
    #endregion
    #endregion
}
