/*
 * Lobby tab page showing the weekly friend ranking. OnInitialize instantiates the scroll list
 * prefab, looks up the countdown label, shows or hides event buttons by their content switches and
 * prepares the list. The first activation fetches ranks from the server, stores them through
 * CRSystem.SetRankData and builds the list; later activations rebuild from the stored data. The
 * three tab checkboxes set CRSystem.currentRankType and rebuild the list. While the page is
 * active, Update refreshes the countdown to the weekly reset about once per second.
 */
using UnityEngine;
using System.Collections;

public class LobbyRank_FriendRankPage : NNTabDialogPage
{
    public GameObject FriendScrollList_Obj = null;
    /// <summary>
    /// Assigned in OnInitialize from the instantiated prefab; any inspector value is replaced.
    /// </summary>
    public FriendRankScrollList friendRankScrollList;

    /// <summary>
    /// Replaced in OnInitialize by the label found under the scene object EndTimerGroup.
    /// </summary>
    public UILabel endTime= null;
    /// <summary>
    /// True from OnActive until OnDeactive, and it gates the countdown in Update.
    /// </summary>
    private bool isEndTime = false;

    public UIGrid   menuGrid = null;
    /// <summary>
    /// Indexed by eTabBtn, so it needs at least three entries in DriveMode, HurdleMode, Total
    /// order.
    /// </summary>
    public UICheckbox[] tabBtn = null;

    /// <summary>
    /// Stays true until a server fetch succeeds, so a failed fetch is retried on the next
    /// activation.
    /// </summary>
    public bool isFirstActive = false;

    public GameObject m_MainMenuViewTireScore = null;
    public GameObject m_AttendEventButton = null;
    public GameObject m_FortuneButton = null;
    public GameObject m_GatheringAlphabetButton = null;
    public GameObject m_AwardRewardButton = null;

    protected PopupStd.ResultHandle m_PopupResultHandle = null;
    /// <summary>
    /// Seconds left until the next countdown refresh.
    /// </summary>
    private float timer = 1.0f;

    public enum eTabBtn
    {
        DriveMode = 0,
        HurdleMode,
        Total,

        /// <summary>
        /// Used as the tab count and as a value that matches no tab.
        /// </summary>
        MaxCount,
    }

    public override void OnInitialize()
    {
        base.OnInitialize();

        //Instantiate
        GameObject instance = Instantiate(FriendScrollList_Obj) as GameObject;
        instance.transform.parent = this.transform;
        instance.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        instance.transform.localPosition = new Vector3(-284.0f, 64.0f, 0.0f);

        friendRankScrollList = instance.GetComponentInChildren<FriendRankScrollList>();

        // GameObject.Find matches only active objects by name, so EndTimerGroup must be active in
        // the scene at this point.
        endTime = GameObject.Find("EndTimerGroup").GetComponentInChildren<UILabel>();

        NNUtil.SetActive(m_MainMenuViewTireScore, false);

        // 이벤트마일리지 ON/OFF
        if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.loginAttendEvent) == true)
        {
            NNUtil.SetActive(m_AttendEventButton, true);           
        }
        else
        {
            NNUtil.SetActive(m_AttendEventButton, false);
        }

        // 차차운세 ON.OFF
        if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.SAJU_2014) == true)
        {
            NGUITools.SetActive(m_FortuneButton, true);   
        }
        else
        {
            NGUITools.SetActive(m_FortuneButton, false);   
        }

        // 글자조각모으기 ON.OFF
        if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.LetterEvent) == true)
        {
            NGUITools.SetActive(m_GatheringAlphabetButton, true);   
        }
        else
        {
            NGUITools.SetActive(m_GatheringAlphabetButton, false);   
        }

        // chacha awads ON.OFF
        if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.AwardTop5) == true)
        {
            NGUITools.SetActive(m_AwardRewardButton, true);   
        }
        else
        {
            NGUITools.SetActive(m_AwardRewardButton, false);   
        }

        // Runs after all the button active states are set, so the grid lays out the final set of
        // buttons.
        menuGrid.Reposition();

        // The list is prepared here, but its contents are built only after the first activation
        // fetches data.
        friendRankScrollList.InitRank();
        isFirstActive = true;

        // Shared by the event popups below; the handler does nothing with the result.
        m_PopupResultHandle = new PopupStd.ResultHandle(PopupResultHandle);
    }

    public override void OnActive()
    {
        base.OnActive();
        if (Glocalization.instance.spec.isDebugLog == true)
        {
            Debug.Log("LobbyRank_FriendRankPage OnActive");
        }

        LobbyTopBarContents.instance.pageName = Localization.instance.Get("Weekend");    // 주말 그랑프리

        // Sets the tab checkboxes from the current rank type before any list is built.
        _UpdateTabButtonUI();

        if (isFirstActive == false)
        {
            // Skips the rebuild while one is already running, so two builds never overlap.
            if (friendRankScrollList.isDoingCreateRank == false)
            {
                StartCoroutine(friendRankScrollList.CreateRank());
            }
        }
        else
        {
            RequestRankList();
        }

        isEndTime = true;
    }

    private void RequestRankList()
    {
        StartCoroutine(ReciveRankList());
    }

    /// <summary>
    /// Loads the rank list with a loading overlay. A failure shows the reboot popup and leaves
    /// isFirstActive true. Success stores the data, starts the list build and marks the first fetch
    /// done.
    /// </summary>
    private IEnumerator ReciveRankList()
    {
        Loading.Create("GameServerRecvUserInfo");

        ODGetRankListCommand command = OANetCommand.MakeInstance<ODGetRankListCommand>();
        command.Init();
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;
        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess == false)
        {
            RebootApplicationPopup.Create();
            yield break;
        }

        // The data must be stored before CreateRank runs, since the build reads from CRSystem.
        CRSystem.instance.SetRankData();
        StartCoroutine(friendRankScrollList.CreateRank());
        isFirstActive = false;
    }

    public override void OnDeactive()
    {
        base.OnDeactive();

        Debug.LogWarning("LobbyRank_FriendRankPage OnDeactive");

        isEndTime = false;
    }

    //Touch
    private void OnAllScoreRankType(bool bCheck)
    {
        // The checkbox calls this on both check and uncheck; only the checked tab changes the rank
        // type and rebuilds.
        if (bCheck == true)
        {
            CRSystem.instance.currentRankType = CRSystem.eRankType.Total;
            StartCoroutine(friendRankScrollList.CreateRank());
        }

        // Runs even on uncheck so the checkboxes always match the rank type.
        _UpdateTabButtonUI();
    }

    private void OnPlusFriend()
    {
        Application.OpenURL("http://link.example/plusfriend");
    }

    // 레이스봇 페이지로 이동
    private void OnEquipmentPage()
    {
        GameEventSystem.instance.RequestChangeLobbyMainTab(CRSystem.eLobbyTabPage.EquipmentPage);
    }

    private void OnAwardReward()
    {
        GameObject obj = Instantiate(Resources.Load("UI/Prefabs/WebView")) as GameObject;
        NoticeUrl noticeUrl = obj.GetComponent<NoticeUrl>();
        string NoticeURL = Generic_HTTP.ChaChaAwardRewardWebView();
        noticeUrl.Show(NoticeURL, true);
    }

    private void OnAlertPop()
    {
        StartCoroutine(ShowNoticeroutine());
    }

    private IEnumerator ShowNoticeroutine()
    {
        yield return StartCoroutine(  ShowNotice( )    );
    }

    private IEnumerator ShowNotice()
    {
        if (Glocalization.instance.spec.isDebugLog == true)
        {
            Debug.Log("Update Popup");
        }

        ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
        DraveLioervice.instance.ShowNotice(Reciver.responseHandle);
        yield return StartCoroutine(Reciver.WaitForRecive());
        ResponseResult currencyResult = Reciver.result;
        Reciver.DestroyInstance();

        if (currencyResult.isSuccess == true)
        {
            if (Glocalization.instance.spec.isDebugLog == true)
            {
                Debug.Log("ShowNotice is Success");
            }
        }
    }

    private void OnDriveScoreRankType(bool bCheck)
    {
        if (bCheck == true)
        {
            CRSystem.instance.currentRankType = CRSystem.eRankType.Drive;
            StartCoroutine(friendRankScrollList.CreateRank());
        }

        _UpdateTabButtonUI();
    }

    private void OnBossScoreRankType(bool bCheck)
    {
        if (bCheck == true)
        {
            CRSystem.instance.currentRankType = CRSystem.eRankType.Boss;
            StartCoroutine(friendRankScrollList.CreateRank());
        }

        _UpdateTabButtonUI();
    }

    private void _UpdateTabButtonUI()
    {
        // Drive maps to DriveMode, Boss to HurdleMode, and every other type to Total.
        eTabBtn currentEtabBtn = eTabBtn.MaxCount;
        if (CRSystem.instance.currentRankType == CRSystem.eRankType.Drive)
        {
            currentEtabBtn = eTabBtn.DriveMode;
        }
        else if (CRSystem.instance.currentRankType == CRSystem.eRankType.Boss)
        {
            currentEtabBtn = eTabBtn.HurdleMode;
        }
        else
        {
            currentEtabBtn = eTabBtn.Total;
        }

        for (int i = 0; i < (int)eTabBtn.MaxCount; ++i)
        {
            GameObject eventReceiver = tabBtn[i].eventReceiver;
            // The receiver is detached while isChecked is set, so changing a checkbox here does
            // not call the On...RankType handlers and start another rebuild; it is restored right
            // after.
            tabBtn[i].eventReceiver = null;
            if (currentEtabBtn == (eTabBtn)i)
            {
                tabBtn[i].isChecked = true;
            }
            else
            {
                tabBtn[i].isChecked = false;
            }
            tabBtn[i].eventReceiver = eventReceiver;
        }
    }

    private void OnSendTireEventScore()
    {
        SendTireEvent.Create(null);
    }

    private void OnChaChaAwardsEvent()
    {
        ChaChaAwardsPop.Create(m_PopupResultHandle);
    }

    private void OnGatheringAlphabet()
    {
        // 알파벳팝업
        GatheringAlphabetEventPopup.Create(m_PopupResultHandle);
    }

    private void OnFortune()
    {
        StartCoroutine(CheckFortune());
    }

    /// <summary>
    /// Checks the fortune event with the server first. Success opens the web view; failure shows a
    /// yes/no popup whose Yes callback is OnBuyTrophy.
    /// </summary>
    private IEnumerator CheckFortune()
    {
        NetQuery.FortuneEvent query = new NetQuery.FortuneEvent();
        query.Build();

        NetDispatcherResult dispatchResult = new NetDispatcherResult();

        Loading.Create("OnFortune");
        yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatchResult, true));
        Loading.ReleaseObject();

        if(dispatchResult.isSuccess)
        {
            OnFortuneWebView();
        }
        else
        {
            PopUp.Create(PopUp.eStyle.YesNo, this.gameObject, "OnBuyTrophy", string.Empty, "FortuneEvent_Fail_Popup");
        }
    }

    private void OnFortuneWebView()
    {
        // SAJU_2014
        GameObject obj = Instantiate(Resources.Load("UI/Prefabs/WebView")) as GameObject;
        NoticeUrl noticeUrl = obj.GetComponent<NoticeUrl>();

        string NoticeURL = Generic_HTTP.FortuneWebViewUrl();
        string param = Generic_HTTP.FortuneWebViewParam();
        noticeUrl.Show(NoticeURL, param, true);
    }

    private void OnBuyTrophy()
    {
        Vector3 Pos = this.transform.localPosition;
        // The trophy shop opens at a fixed local position in front, z -150.
        Vector3 localPos = new Vector3(0f, 0f, -150f);
        ShopTrophy.Create(localPos, HTTP.instance.accountSeq);
    }

    private void OnAttendEvent()
    {
        AttendEventPop.CreateAttendEventPop(m_PopupResultHandle, false);
    }

    private void PopupResultHandle(PopupResult Result)
    {
    }

    /// <summary>
    /// The timer is lowered by each frame's delta and reset to 1 when it runs out. At 60 frames per
    /// second the label updates about every 60 frames.
    /// </summary>
    protected override void Update()
    {
        base.Update();

        if (isEndTime == true)
        {
            timer -= Time.deltaTime;

            if (timer <= 0)
            {
                timer = 1.0f;

                SetEndTimer();
            }
        }
    }

    /// <summary>
    /// Shows the time left until the weekly start time in CRSystem and does nothing while that
    /// value is empty.
    /// </summary>
    private void SetEndTimer()
    {
        string endPoint = CRSystem.instance.newWeekFriendRankStarttime;
        
        if (string.IsNullOrEmpty(endPoint) == true)
            return;

        System.DateTime curTime = System.DateTime.Now;
        // newWeekFriendRankStarttime must match yyyyMMddHHmm, e.g. "201401051200"; any other format makes
        // ParseExact throw every second.
        System.DateTime endTimer = System.DateTime.ParseExact(endPoint, "yyyyMMddHHmm", null);

        System.TimeSpan remainTime = endTimer - curTime;
        // Each part is clamped at 0, so once the deadline passes the label shows 0 days and
        // 00:00:00.
        int remainDays = Mathf.Max(remainTime.Days, 0);
        int remainHours = Mathf.Max(remainTime.Hours, 0);
        int remainMina = Mathf.Max(remainTime.Minutes, 0);
        int remainSec = Mathf.Max(remainTime.Seconds, 0);

        string strRemainHours = remainHours.ToString();
        string strRemainMina = remainMina.ToString();
        string strRemainSec = remainSec.ToString();

        // Hours, minutes and seconds are padded to two digits, for example 5 becomes "05"; days
        // are not padded.
        if (remainHours < 10)
        {
            strRemainHours = "0" + strRemainHours;
        }

        if (remainMina < 10)
        {
            strRemainMina = "0" + strRemainMina;
        }

        if (remainSec < 10)
        {
            strRemainSec = "0" + strRemainSec;
        }

        string resetMsg = Localization.instance.Get("ResetRank");
        // The localized "ResetRank" text receives days, hours, minutes and seconds as arguments 0
        // to 3.
        resetMsg = string.Format(resetMsg, remainDays,
                               strRemainHours,
                               strRemainMina,
                               strRemainSec);
        endTime.text = resetMsg;
    }
}
