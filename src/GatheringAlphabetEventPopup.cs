/*
 * Shows the alphabet-collection event: which letters the player holds and how many sets the server
 * reports complete. Create replaces any open copy, places it under the Popup-tagged object, stores
 * the result handle and calls InitEvent. InitEvent starts the server query and shows the held
 * letters right away; the count label and stamps fill in when the reply arrives. OnExit reports
 * Done and destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GatheringAlphabetEventPopup : PopupBase
{
    #region member
    public UISprite[]   m_StampSprite;
    public UISprite[]   m_AlphabetSprite;
    public UILabel      m_CompleteLabel;

    /// <summary>
    /// Static, so the last successful count outlives the popup and is shared by every instance; it
    /// is written only when the query succeeds.
    /// </summary>
    private static int  m_CompleteCount;
    #endregion

    #region GlobalUI
    private static GatheringAlphabetEventPopup ms_Instance = null;
    public static GatheringAlphabetEventPopup Create(PopupStd.ResultHandle resultHandle)
    {
        ReleaseObject();

        GameObject Obj = GameObject.Instantiate(Resources.Load("UI/Prefabs/GatheringAlphabetEventPopup")) as GameObject;

        // 부모 설정..
        GameObject parentObj = GameObject.FindGameObjectWithTag("Popup");
        if (parentObj != null)
        {
            Obj.transform.parent = parentObj.transform;
            Obj.transform.localPosition = new Vector3(0f, 0f, -5f);
            Obj.transform.localRotation = Quaternion.identity;
            Obj.transform.localScale = Vector3.one;
        }

        ms_Instance = Obj.GetComponent<GatheringAlphabetEventPopup>();
        ms_Instance.m_ResultHandle = resultHandle;
        ms_Instance.InitEvent();

        return ms_Instance;
    }

    public static void ReleaseObject()
    {
        if (ms_Instance == null)
            return;

        GameObject.DestroyImmediate(ms_Instance.gameObject);
        ms_Instance = null;
    }

    public void InitEvent()
    {
        StartCoroutine(GetServerPacket());
        // Runs once the coroutine reaches its first yield at the dispatch, so letters appear
        // before the count is known.
        ShowGatheringAlphabet();
    }

    private IEnumerator GetServerPacket()
    {
        NetQuery.GetLetterComplete letterComplete = new NetQuery.GetLetterComplete();
        letterComplete.Build();

        NetDispatcherResult dispatcherResult = new NetDispatcherResult();
        Loading.Create("letterComplete");
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(letterComplete, dispatcherResult, true));
        Loading.ReleaseObject();

        // On failure the label and stamps stay as the prefab has them, and no error popup is
        // shown.
        if (dispatcherResult.isSuccess == true)
        {
            NetRecive.GetLetterComplete recivePacket = dispatcherResult.GetReciveData<NetRecive.GetLetterComplete>();

            CompleteCountLabel(recivePacket.complateValue);
            ShowStamp(recivePacket.complateValue);

            m_CompleteCount = recivePacket.complateValue;
        }
    }

    /// <summary>
    /// Only turns sprites on: a letter not held is left as the prefab has it, not hidden.
    /// </summary>
    private void ShowGatheringAlphabet()
    {
        // Assumes m_AlphabetSprite has at least GetDropAlphabetCount entries.
        for (int i = 0; i < CRSystem.instance.GetDropAlphabetCount; i++)
        {
            if (CRSystem.instance.GotDropAlphabet[i] == true)
            {
                NGUITools.SetActive(m_AlphabetSprite[i].gameObject, true);
            }
        }
    }

    private void CompleteCountLabel(int count)
    {
        m_CompleteLabel.text = count.ToString();
    }

    private void ShowStamp(int count)
    {
        // Shows at most four stamps: a count of 6 lights stamps 0 to 3, and zero or a negative
        // count lights none.
        for(int i=0; i<count; i++)
        {
            if (i >= 4)
                break;

            NGUITools.SetActive(m_StampSprite[i].gameObject, true);
        }
    }
    #endregion

    #region public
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
