/*
 * Builds the lobby's main tabbed dialog. OnInitialize counts the lobby build and calls Create,
 * which reopens the tab saved in CRSystem.lobbyTabPage or the rank page when that holds MaxCount.
 * Start subscribes to tab change requests and runs PrepareLobbyData, which awaits the startup
 * lobby's preparation when no game server user ID is known and then awaits Init. Init resets the
 * player, restarts tire recovery, fetches user info with driver slot info and the gift list,
 * grants a pending event car and shows lobby notices. Only after all of this does
 * m_IsInitializeComplete let Update call OnUpdate.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;

/// <summary>
/// 
/// LobbyMain <Dialog>
/// Comment: 
/// 
/// Containers
/// 	- m_WindowObjectArray
/// Parents
/// 	- LobbyMenuRoot <GameObject>
/// </summary>
public class LobbyMain : NNTabDialog
{
    /// <summary>
    /// Used only by PrepareLobbyData, when the game server user ID is still empty.
    /// </summary>
    public Startup_Lobby m_StartupLobby;

    /// <summary>
    /// Set at the end of PrepareLobbyData; until then Update does not call OnUpdate.
    /// </summary>
    bool m_IsInitializeComplete = false;
    /// <summary>
    /// Polled once per frame by WaitForReciveComplete.
    /// </summary>
    bool m_IsComplateRecive = false;
    static protected bool m_isFirstInit = true;
    public UILabel[] testModule; //TEST
    

    //////////////////////////////////////////////////////////////////////////
    // Properties

    protected CRSystem.eLobbyTabPage _currentMenu = CRSystem.eLobbyTabPage.RankPage;

    public CRSystem.eLobbyTabPage currentMenu
    {
        get { return _currentMenu; }
        // Every assignment is mirrored into CRSystem.lobbyTabPage, so Create can reopen the same
        // tab the next time the lobby is built.
        set
        {
            _currentMenu = value;
            CRSystem.instance.lobbyTabPage = _currentMenu;
        }
    }
    //////////////////////////////////////////////////////////////////////////

    public override void OnInitialize()
    {
        base.OnInitialize();

        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("MainMenu OnInitialize in");
        }

        // Incremented on every lobby initialization, before Create runs.
        CRSystem.instance.lobbyInitCount++;

        isRootDialogAutoActive = false;

        Create();
    }

    protected override void Start()
    {
        base.Start();

        // Paired with the removal in OnDestroy. Requests raised through GameEventSystem, such as
        // the ready button asking for the car house tab, arrive here with the tab as an int index.
        GameEventSystem.instance.EventHandle_RequestChangeLobbyMainTab += OnRequestChangeLobbyMainTab;

        AssetBundleManager.instance.UnloadAssetResourceAll();

        // Started after the asset unload above, so lobby data loading begins with the asset bundle
        // resources already released.
        StartCoroutine(PrepareLobbyData());
    }

    void OnDestroy()
    {
        GameEventSystem.instance.EventHandle_RequestChangeLobbyMainTab -= OnRequestChangeLobbyMainTab;
    }

	protected void OnRequestChangeLobbyMainTab(int tabIndex)
	{
		SetActiveTab(tabIndex);
	}

    //////////////////////////////////////////////////////////////////////////
    // DataBase Prepare
    IEnumerator PrepareLobbyData()
    {
        // The loop body runs once: the preparation step is optional, Init is always awaited, then
        // the loop breaks.
        while (true)
        {
            if (string.IsNullOrEmpty(SocialPlatformDataBase.instance.userData.gameServerUserID))
            {
                yield return StartCoroutine(m_StartupLobby.PrepareLobbyScene());
            }

            yield return StartCoroutine(Init());
            break;
        }

        // OnActive is called explicitly here so it runs only after every lobby query has finished.
        m_IsInitializeComplete = true;

        OnActive();
    }


    public override void OnActive()
    {
        base.OnActive();

        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("MainMenu OnActive in");
        }
    }

    public override void OnDeactive()
    {
        base.OnDeactive();

        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("MainMenu OnDeactive in");
        }
    }

    public void Create()
    {
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("MainMenu Create in");
        }

        Input.multiTouchEnabled = false;

        // The sound setting is cast to float, so 0 gives silence and 1 gives full volume.
        AudioListener.volume = (float)CRSystem.instance.isSound;

        // MaxCount serves as the value meaning no tab has been saved yet.
        if (CRSystem.instance.lobbyTabPage != CRSystem.eLobbyTabPage.MaxCount)
        {
            currentMenu = CRSystem.instance.lobbyTabPage;
        }
        else
        {
            currentMenu = CRSystem.eLobbyTabPage.RankPage;
        }
        // The tab's enum value is used directly as the first visible tab index, so the
        // eLobbyTabPage order must match the dialog's tab order.
        m_FirstVisibleTabIndex = (int)currentMenu;
    }

    // ====================================================================================================================
    // 초기화 관련

    IEnumerator Init()
    {
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("MainMenu Init in");
        }

        // Runs once; the break after the last step ends the loop.
        while (true)
        {
            Player.instance.Clear();
            Player.instance.ReleasePlayerModel();
            // The player is cleared and the mode set to Lobby before any request goes out.
            CRSystem.instance.mode = CRSystem.eMode.Lobby;

            GlobalRankingDataBase.instance.ResetUpdateTime();

            // Awaits the first tire check, so tire count and remaining time are filled before user
            // info is requested.
            yield return StartCoroutine(Timer.instance.StartGenerateTireRemainRecovery());

            NetQuery.UserInfo query = new NetQuery.UserInfo();	// 신규객체 생성
            query.Build();            
            NetDispatcherResult result = new NetDispatcherResult();
            // DispatchSync is awaited and fills result, which is only read after it completes.
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, result));
            if(result.isSuccess)
            {
                NetRecive.UserInfo recivePacket = result.GetReciveData<NetRecive.UserInfo>();
                CRSystem.instance.SetUserInfo(recivePacket, true);
                
                // predriver info
                yield return StartCoroutine(CheckPredriverSlotinfo(recivePacket));
            }
            else
            {
                // A failed user info request shows the reboot popup, and Init still goes on to the
                // gift list request.
                RebootApplicationPopup.Create();
            }

            NetQuery.GiftList query2 = new NetQuery.GiftList();
            query2.Build();
            NetDispatcherResult result2 = new NetDispatcherResult();
            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query2, result2));
            // A failed gift list request is passed over without a popup or retry here.
            if(result2.isSuccess)
            {
                NetRecive.GiftList recivePacket = result2.GetReciveData<NetRecive.GiftList>();
                GiftListCompleteServer(recivePacket);
            }

            // Awaited, so the event car popup must be closed before lobby notices are shown.
            yield return StartCoroutine(CheckReciveEventCar());

            NotifyPopupManager.instance.Execute(NotifyPopupDatabase.eStageType.Lobby);

            Loading.ReleaseObject();

            break;
        }
    }

    IEnumerator CheckReciveEventCar()
    {
        // The stored number is one-based with 0 meaning no car; e.g. 5 selects car index 4. It is
        // reset to 0 before use so the car is granted once.
        if (CRSystem.instance.mRecivedTransitionCarNumber > 0)
        {
            int nCarNumber = (CRSystem.instance.mRecivedTransitionCarNumber - 1);

            CRSystem.instance.mRecivedTransitionCarNumber = 0;

            CarDynamicData dynamicData = CarInfoManager.instance.GetCarDataByIndex(nCarNumber);
            if (dynamicData == null)
            {
                Debug.LogWarning("Fail invalid ReciveEventCar ID");
            }
            else
            {
                // Started without yield, so the car list request runs alongside the local data
                // update and the popup below.
                StartCoroutine(GameServer_CarList(nCarNumber, dynamicData));

                CarInfoManager.UpdateServerData(nCarNumber, dynamicData);

                // The receiver's handle is given to the popup, and the coroutine waits until the
                // popup answers before destroying the receiver.
                ResponseSyncReciver reciver = ResponseSyncReciver.MakeInstance();
                string info = string.Format(Localization.instance.Get("Getting_EventCar"), Localization.instance.Get("CarName_Pony"));
                PopUp.CreateByHandle(PopUp.eStyle.Done, reciver.responseHandle, string.Empty, string.Empty, info);
                yield return StartCoroutine(reciver.WaitForRecive());
                reciver.DestroyInstance();
            }
        }
    }

    IEnumerator GameServer_CarList( int updateCarNo, CarDynamicData carDynamicData )
    {
        // The loading indicator spans the whole car list dispatch and is released even when it
        // fails.
        Loading.Create("GameServerRecvUserInfo");

        var command = OANetCommand.MakeInstance<ODCarListCommand>();
        command.Init();

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
        var result = command.responseResult;

        // responseResult is copied to a local first because the command is destroyed right after.
        command.DestroyInstance();
        Loading.ReleaseObject();


        if (result.isSuccess == true)
        {
            // On success the parsed reply is read from HTTP_Recv by its type name and passed to
            // CarInfoManager.
            var httpResp = (HTTP_GetCarList)HTTP_Recv.instance.GetRecvData("HTTP_GetCarList");
            CarInfoManager.instance.UpdateServerData(httpResp);
        }
    }

    /// <summary>
    /// The flag is checked after each frame's yield, so the wait always lasts at least one frame.
    /// </summary>
    IEnumerator WaitForReciveComplete()
    {
        while (true)
        {
            yield return null;
            if (m_IsComplateRecive)
            {
                break;
            }
        }
    }

    public void GiftListCompleteServer(NetRecive.GiftList packet)
    {       
        // Only a positive gift count raises the mailbox new-item event; a count of 0 leaves the
        // current mark as it is.
        if(packet.giftListNum > 0)
        {
            GameEventSystem.instance.OnMailBoxNewItem(true);
        }
    }

    public void RetryGiftList()
    {
        Generic_HTTP.GetItemList(gameObject, HTTP_Recv.instance.WaitForGetItemList);
    }

	public void FailGiftList()
	{
		Loading.ReleaseObject();
		// The loading indicator is released before the application reboot is requested.
		OSPlatform.instance.RebootApplication();
	}

    protected override void Update()
    {
        base.Update();

        if (m_IsInitializeComplete)
        {
            OnUpdate();
        }

        // In test network mode testModule must hold at least three labels for the URLs.
        if(Glocalization.instance.spec.isTestNetwork)
        {
            testModule[0].text = CRSystem.instance.networkUrl;
            testModule[1].text = CRSystem.instance.networkUrl_ssl;
            testModule[2].text = CRSystem.instance.boostUrl;
        }
    }

    protected void OnUpdate()
    {

    }

    protected void OnClickOption()
    {
        OptionMain.Create(null);
    }

    public IEnumerator CheckPredriverSlotinfo(NetRecive.UserInfo userInfo)
    {
        // This loading indicator is released after the slot info request returns.
        Loading.Create("CheckPredriverSlotinfo");

        // _selectedCharacterNo is one-based with 0 meaning none, in which case the plain driver index
        // is used; e.g. _selectedCharacterNo 3 gives index 2.
        int selectedIndex = (userInfo._selectedCharacterNo == 0) ? userInfo._driverIdx : (userInfo._selectedCharacterNo - 1);
        DriverData driverData = DriverDataBase.inst.GetDriverDataFromServerIndex(selectedIndex);

        // Random drivers have no slot info to fetch, so the query is skipped.
        if (driverData.isRandom == false)
        {
            // Every branch ends in a break, so at most one request is sent; network and server
            // errors are only logged and the slot info keeps its old values.
            while (true)
            {
                NetQuery.SlotInfo query = new NetQuery.SlotInfo();
                query.Build(selectedIndex);
                NetDispatcherResult result = new NetDispatcherResult();

                yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, result));
                
                Loading.ReleaseObject();

                if(result.isNetError)
                {
                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log("NetQuery.SlotInfo networkError");
                    }
                    break;
                }
                else if(result.isSuccess == false)
                {
                    if (Glocalization.instance.spec.isDebugLog)
                    {
                        Debug.Log("NetQuery.SlotInfo Fail : " + result.errorCode);
                    }
                    break;
                }
                else
                {
                    NetRecive.SlotInfo recivePacket = result.GetReciveData<NetRecive.SlotInfo>();
                    CRSystem.instance.UpdateDriverSlotInfo(recivePacket);
                }

                break;
            }
        }
    }
}
