/*
 * A popup that exists only once at a time. Create instantiates the prefab, attaches it under the
 * object tagged Popup when there is one, and remembers it in ms_Instance. ReleaseObject destroys
 * that instance, and OnExit closes the popup and reports Done to the stored result handler.
 */
using UnityEngine;

public class RandomDriverDescPop : PopupBase
{

    public static RandomDriverDescPop ms_Instance = null;

    public static RandomDriverDescPop Create(PopupStd.ResultHandle resultHandle)
    {
        GameObject go = Instantiate(Resources.Load("UI/Prefabs/RandomdriverDescPopup")) as GameObject;
        GameObject popup = GameObject.FindGameObjectWithTag("Popup");
        // Without a Popup-tagged object, the popup stays at the scene root with the prefab's own
        // transform.
        if (popup != null)
        {
            go.transform.parent = popup.transform;
            go.transform.localPosition = new Vector3(-50f, 0f, -5f);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);           
        }            
        ms_Instance = go.GetComponent<RandomDriverDescPop>();
        ms_Instance.m_ResultHandle = resultHandle;

        return ms_Instance;

    }

    public static void ReleaseObject()
    {
        if (ms_Instance == null)
        {
            return;
        }
        DestroyImmediate(ms_Instance.gameObject);

        // Clearing the reference makes a second ReleaseObject call return early.
        ms_Instance = null;
    }

    public void OnExit()
    {
        ReleaseObject();
        SendResult(PopupResult.eResultType.Done, null);
    }
}
