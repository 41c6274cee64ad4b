/*
 * Builds and refreshes a driver-selection screen. On first activation it clones one scroll entry
 * per listed driver into a two-column grid, keyed by server index. It then keeps the entries'
 * select and owned states, the random-driver entry and the equipped-driver panel in step with
 * CRSystem, DriverDataBase and Player. Clicks on an owned driver request selection; clicks on an
 * unowned one open a confirm popup and then buy it with trophies. The clicked server index waits
 * in m_TempCurSelectedNormalDriver until the completion coroutine runs. The random driver is
 * bought through RandomDriverPopup and equipped or unequipped by SendPacketSelectRandomDriver,
 * which refreshes every panel on success.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DriverUnit : MonoBehaviour
{
    /// <summary>
    /// Indices into labels: UpdateRandomDriverUI hides slot RandomCharacterTitle (2) when the
    /// random driver is not owned and shows it otherwise, and writes the driver name into slot 1.
    /// </summary>
    public enum eLabels
    {
        RandomCharacterState = 0,
        RandomCharacterName = 1,
        RandomCharacterTitle = 2,
        MAXCOUNT
    }

    public enum eSprites
    {
        RandomCharacterGold,
        MAXCOUNT
    }

    public enum ePrice
    {
        RandomCharacterOriginPrice = 3000,
    }

    public enum eDriverInfo
    {
        title,
        desc,
    }

    /// <summary>
    /// Indexed by driver list position i, from 0 up to DriverDataBase.inst.GetDriverListCount() -
    /// 1, so it needs at least that many elements.
    /// </summary>
    public GameObject[] costInfo;
    public UILabel[] labels;

    public UILabel[] driverInfoLabel;
    public UISprite driverInfoSprite;

    public LocalizePool local;
    protected PopupStd.ResultHandle m_RandomPopHandle;

    /// <summary>
    /// Trophy cost read from the clicked entry's cost label when a purchase is offered; set back to
    /// 0 once a purchase completes.
    /// </summary>
    int payDriver = 0;

    public enum eRandomDriverLabel
    {
        State = 0,
        Name = 1,
        Desc = 2,
    };

    public UISprite randomDriverSprite;
    public UISprite randomDriverCoinSprite;
    public UILabel[] randomDriverLabel;

    public UILabel synergyLabel;
    public Vector3[] m_SetPosition;
    public GameObject m_HandolSynergyObj;

    public GameObject driverScroll;

    private DriverScroll randomDriverScroll;

    /// <summary>
    /// Recounted from zero on every InitDriverScroll and raised by one after each completed
    /// purchase.
    /// </summary>
    public int haveDriverCount;

    /// <summary>
    /// Keyed by driver server index and holds only drivers that got an entry, so indexing it with
    /// any other key throws KeyNotFoundException.
    /// </summary>
    private Dictionary<long, DriverScrollInfo> driverScrollList;

    private Transform myTrans;

    /// <summary>
    /// listIndex is the entry's position among created entries only, so skipped drivers take no
    /// number.
    /// </summary>
    private class DriverScrollInfo
    {
        public GameObject driverObj;
        public DriverScroll dirverScroll;
        public int listIndex;
    }

    private bool isInitDriverList = false;

    public EquipItemSlotUI equipUI;

    /// <summary>
    /// Server index carried from the click to the select or buy completion code, which reads it
    /// after the network round trip.
    /// </summary>
    private long m_TempCurSelectedNormalDriver;

    /// <summary>
    /// Runs its body once per component; later OnActive calls return at the guard. The atlas is
    /// assigned before any entry is built.
    /// </summary>
    private void InitDriverList()
    {
        if (isInitDriverList)
        {
            return;
        }

        myTrans = this.transform;

        driverScrollList = new Dictionary<long, DriverScrollInfo>();

        // Looked up before any clone is parented here, so it cannot pick up one of the cloned
        // entries.
        randomDriverScroll = gameObject.GetComponentInChildren<DriverScroll>();

        UIAtlas commonAtlas = AssetBundleManager.instance.GetResourceUIAtlas(
            "Atlas_DriverPic",
            "Atlas_DriverPic");

        driverInfoSprite.atlas = commonAtlas;
        randomDriverSprite.atlas = commonAtlas;

        InitDriverScroll();

        isInitDriverList = true;
    }

    /// <summary>
    /// Walks driverNoSort from its last element back to its first. A driver that is not owned and
    /// is hidden or not shown in the store is skipped, and every skip raises tempPrevCount, so
    /// index - tempPrevCount is the entry's grid slot.
    /// </summary>
    private void InitDriverScroll()
    {
        GameObject driverScrollCloneObj = null;

        float posX = 330f;
        float posY = -285f;

        Vector3 localPos = Vector3.zero;

        int dataListCount = CRSystem.instance.Count;

        int tempCount;

        int tempPrevCount = 0;

        DriverData driverData = null;
        CRSystem.Driver driverInfoData = null;

        haveDriverCount = 0;

        int tempScrollIndex = 0;

        for (int index = 0; index < dataListCount; index ++)
        {
            tempCount = CRSystem.instance.driverNoSort[dataListCount - index - 1];

            driverInfoData = CRSystem.instance.driverList[tempCount];

            driverData = DriverDataBase.inst.GetDriverDataFromServerIndex(driverInfoData.characterNo);

            if (!driverInfoData.haveDriver)
            {
                if (driverData.isHidden || !driverData.isVisibleStore)
                {
                    tempPrevCount++;

                    continue;
                }
            }

            driverScrollCloneObj = Instantiate(driverScroll, new Vector3(1,1,1), Quaternion.identity) as GameObject;

            driverScrollCloneObj.transform.parent = myTrans;
            driverScrollCloneObj.transform.localScale = new Vector3(1, 1, 1);

            float tempX;

            // With slot n = index - tempPrevCount, even slots go to x 330 and odd slots to x 0,
            // and y is ((n + 1) / 2) * -285 with integer division. Slot 0 lands at (330, 0), slot
            // 1 at (0, -285), slot 2 at (330, -285) and slot 3 at (0, -570).
            if ((index - tempPrevCount) % 2 == 0)
            {
                tempX = posX;
            }
            else
            {
                tempX = 0;
            }

            localPos.x = tempX;
            localPos.y = (((index - tempPrevCount) + 1) / 2) * posY;

            driverScrollCloneObj.transform.localPosition = localPos;

            // Init is a coroutine, so an entry may finish filling itself after this method has
            // returned.
            StartCoroutine(driverScrollCloneObj.GetComponentInChildren<DriverScroll>().Init(driverData, driverInfoData, this.gameObject));

            DriverScrollInfo driverScrollInfo = new DriverScrollInfo();

            driverScrollInfo.driverObj = driverScrollCloneObj;
            driverScrollInfo.dirverScroll = driverScrollCloneObj.GetComponentInChildren<DriverScroll>();
            driverScrollInfo.listIndex = tempScrollIndex;

            tempScrollIndex ++;

            // Dictionary.Add throws if two drivers share a server index, or if the map was not
            // cleared before a rebuild.
            driverScrollList.Add(driverData.serverIndex, driverScrollInfo);

            if (driverInfoData.haveDriver)
            {
                haveDriverCount ++;
            }
        }

        // Refreshes borders and panels once every entry exists, because UpdateChoiceDriverUI
        // indexes the new map.
        UpdateUIAll();
    }

    /// <summary>
    /// Sets isSelect true only on CRSystem.selectedDriver, then destroys every cloned entry and
    /// empties the map. It has to run before InitDriverScroll, or the rebuild would add duplicate
    /// keys.
    /// </summary>
    private void ClearScrollData()
    {
        foreach (KeyValuePair<long, CRSystem.Driver> pair in CRSystem.instance.driverList)
        {
            if (pair.Key == CRSystem.instance.selectedDriver)
            {
                pair.Value.isSelect = true;
            }
            else
            {
                pair.Value.isSelect = false;
            }
        }

        foreach (KeyValuePair<long, DriverScrollInfo> pair in driverScrollList)
        {
            pair.Value.dirverScroll = null;

            Destroy(pair.Value.driverObj);
            pair.Value.driverObj = null;
        }

        driverScrollList.Clear();
    }

    /// <summary>
    /// After a trade it works out which previously owned store driver must show as not owned,
    /// rebuilds the whole list, marks that entry, and zeroes CRSystem's sold and received fields so
    /// a later call starts fresh.
    /// </summary>
    public void UpdateTradeUI()
    {
        //drverScroll 이펙트 변경
        long normalDriverCurDriver = 0;
        // UpdateChoiceDriverUI reads prevDriver during the rebuild below, so it is zeroed first.
        CRSystem.instance.prevDriver = 0;

        // If the sub selection is the current main driver, the main choice goes to the received
        // driver; random or non-store drivers are not highlighted.
        if (CRSystem.instance.selectedDriver == CRSystem.instance.soldDriver)
        {
            long mainDriverCurrent = CRSystem.instance.selectedDriver;

            CRSystem.instance.SelectDriver(CRSystem.instance.receivedDriver);

            CRSystem.instance.prevDriver = 0;

            DriverData driverData = DriverDataBase.inst.GetDriverDataFromServerIndex(mainDriverCurrent);

            if (driverData.isVisibleStore && !driverData.isRandom)
            {
                normalDriverCurDriver = mainDriverCurrent;
            }
        }
        else
        {
            DriverData driverDataSub = DriverDataBase.inst.GetDriverDataFromServerIndex(CRSystem.instance.soldDriver);

            if (driverDataSub.isVisibleStore)
                normalDriverCurDriver = CRSystem.instance.soldDriver;
        }

        ClearScrollData();

	    InitDriverScroll();

        // A value of 0 means no entry needs its owned state cleared; otherwise the key has to be
        // among the rebuilt entries.
        if (normalDriverCurDriver > 0)
        {
            driverScrollList[normalDriverCurDriver].dirverScroll.ChangeHaveState(false);
        }

        CRSystem.instance.soldDriver = 0;
        CRSystem.instance.receivedDriver = 0;
    }

    private void OnChoiceDriver(GameObject obj)
    {
        // Takes the text after the first underscore as the server index, so a name like
        // "Driver_12" yields 12. Without an underscore IndexOf returns -1 and the whole name is
        // parsed, and non-numeric text throws FormatException.
        int driverCount = int.Parse(obj.name.Substring(obj.name.IndexOf('_') + 1));

        OnBuyOrSelectNormalDriver(driverCount);

        // Stored after OnBuyOrSelectNormalDriver returns, which has only started coroutines, so
        // the stored index is set before any server reply arrives.
        CRSystem.instance.normalCurSelectIndex = driverScrollList[driverCount].listIndex;
    }

    /// <summary>
    /// Handles three cases. When the previous driver was random, only the new entry is lit. When
    /// the new one is random, only the previous entry is unlit. Otherwise both are updated. The
    /// isRandom checks keep random drivers out of the map lookups.
    /// </summary>
    private void UpdateChoiceDriverUI()
    {
        //드라이버 선택시 border 이펙트
        if (CRSystem.instance.prevDriverRandom)
        {
            if (!DriverDataBase.inst.GetDriverDataFromServerIndex(CRSystem.instance.selectedDriver).isRandom)
            {
                driverScrollList[CRSystem.instance.selectedDriver].dirverScroll.ChangeSelectState(true);
            }
        }
        else if (CRSystem.instance.selectedDriverRandom)
        {
            if (!DriverDataBase.inst.GetDriverDataFromServerIndex(CRSystem.instance.prevDriver).isRandom)
            {
                driverScrollList[CRSystem.instance.prevDriver].dirverScroll.ChangeSelectState(false);
            }
        }
        else
        {
            if (!DriverDataBase.inst.GetDriverDataFromServerIndex(CRSystem.instance.prevDriver).isRandom)
            {
                driverScrollList[CRSystem.instance.prevDriver].dirverScroll.ChangeSelectState(false);
            }

            if (!DriverDataBase.inst.GetDriverDataFromServerIndex(CRSystem.instance.selectedDriver).isRandom)
            {
                driverScrollList[CRSystem.instance.selectedDriver].dirverScroll.ChangeSelectState(true);
            }
        }
    }

    /// <summary>
    /// Marks the sold driver's entry as not owned and sets the received driver's border to isEquip.
    /// The equipped-driver panel is redrawn only when the received driver was equipped.
    /// </summary>
    public void UpdateTradeDriverUI(bool isEquip)
    {
        //드라이버 소환시
        driverScrollList[CRSystem.instance.soldDriver].dirverScroll.ChangeHaveState(false);
        driverScrollList[CRSystem.instance.receivedDriver].dirverScroll.ChangeSelectState(isEquip);

        if (isEquip)
        {
            UpdateSelectDriverUI();
        }
    }

    /// <summary>
    /// Falls back to the LocalizePool on this object, initialising it, when none is assigned in the
    /// inspector. The handle built here is what RandomDriverPopup reports its result through.
    /// </summary>
    void Awake()
    {
        if (local == null)
        {
            local = GetComponent<LocalizePool>();
            local.Init();
        }

        m_RandomPopHandle = new PopupStd.ResultHandle(OnRandomPopFinished);
    }

    public void OnInitialize()
    {
    }

    public void OnActive()
    {
        InitDriverList();

        equipUI.OnActive();
    }

    public void OnDeactive()
    {
    }

    /// <summary>
    /// Order matters: borders first, then the random entry, then the equipped-driver panel, which
    /// reads Player.instance.driverNo.
    /// </summary>
    public void UpdateUIAll()
    {
        UpdateChoiceDriverUI();
		UpdateRandomDriverUI ();
        UpdateSelectDriverUI();
    }

    /// <summary>
    /// For each list position i it shows the cost widget when the driver is not owned and hides
    /// "i_Driver_Label". For owned drivers it hides the cost, shows the label, and writes "EuipIng"
    /// only for the selected driver while no random driver is attached, using "CharEuip" in every
    /// other case.
    /// </summary>
    void UpdateNormalDriverUnitUI()
    {
        bool isRandomDriverAttached = false;

        if (DriverDataBase.inst.randomDriverdata.isHave &&
            DriverDataBase.inst.randomDriverdata.isAttached)
        {
            isRandomDriverAttached = true;
        }

        for (int i = 0; i < DriverDataBase.inst.GetDriverListCount(); i++)
        {
            if (!CRSystem.instance.driverList[i].haveDriver)
            {
                NGUITools.SetActive(costInfo[i], true);

                string stateLabelName = i + "_Driver_Label";
                
                local.SetLabelActive(stateLabelName, false);
            }
            else
            {
                NGUITools.SetActive(costInfo[i], false);

                string stateLabelName = i + "_Driver_Label";

                local.SetLabelActive(stateLabelName, true);

                if (!isRandomDriverAttached)
                {
                    if (CRSystem.instance.driverList[i].isSelect)
                    {
                        local.SetLocalize(stateLabelName, "EuipIng");
                    }
                    else
                    {
                        local.SetLocalize(stateLabelName, "CharEuip");
                    }
                }
                else
                {
                    local.SetLocalize(stateLabelName, "CharEuip");
                }
            }
        }
    }

    /// <summary>
    /// Shows one of three states. Not owned shows the first-buy gold price centred at x 0, a
    /// generic sprite and the coin, with the title hidden. Owned and attached shows "EuipIng" at x
    /// -50 with the check mark on. Owned but not attached shows "CharEuip" at x -90 with the check
    /// mark off.
    /// </summary>
    void UpdateRandomDriverUI()
    {
        RandomDriverData randomDriverdata = DriverDataBase.inst.randomDriverdata;

        if (!randomDriverdata.isHave)
        {
            randomDriverLabel[0].text = DriverDataBase.inst.randomFirstBuyGold.ToString();

            Vector3 tempVec = randomDriverLabel[0].transform.localPosition;
            tempVec.x = 0;
            randomDriverLabel[0].transform.localPosition = tempVec;

			randomDriverScroll.checkImage.alpha = 0;

			randomDriverSprite.spriteName = "PTDriverPcRD";

			randomDriverCoinSprite.alpha = 1;

			labels [(int)eLabels.RandomCharacterTitle].alpha = 0;
			labels [1].text = Localization.instance.Get ("CharRandom");
        }
        else
        {
            if (randomDriverdata.isAttached)
            {
				randomDriverLabel [0].text = Localization.instance.Get ("EuipIng");

                Vector3 tempVec = randomDriverLabel[0].transform.localPosition;
                tempVec.x = -50;
                randomDriverLabel[0].transform.localPosition = tempVec;

				// Name keys are offset by one from the client index, so clientIndex 4 reads key
				// "Char5", while the sprite below uses the raw index, "PTDriverPc4".
				labels [1].text = Localization.instance.Get ("Char" + (randomDriverdata.driverData.clientIndex + 1));
				labels [2].alpha = 1;

				randomDriverScroll.checkImage.alpha = 1;
            }
            else
            {
                randomDriverLabel[0].text = Localization.instance.Get("CharEuip");

                Vector3 tempVec = randomDriverLabel[0].transform.localPosition;
                tempVec.x = -90;
                randomDriverLabel[0].transform.localPosition = tempVec;

				labels [1].text = Localization.instance.Get ("Char" + (randomDriverdata.driverData.clientIndex + 1));
				labels [2].alpha = 1;

				randomDriverScroll.checkImage.alpha = 0;
            }

			randomDriverCoinSprite.alpha = 0;

            int clientInt = randomDriverdata.driverData.clientIndex;

            string SpriteName = "PTDriverPc" + clientInt.ToString();

			randomDriverSprite.spriteName = SpriteName;
        }
    }

    /// <summary>
    /// Shows the equipped driver from Player.instance.driverNo, which holds a client index.
    /// Driver states 13 and 14 also show a synergy bonus line.
    /// </summary>
    void UpdateSelectDriverUI()
    {
        int TempDriverInt = Player.instance.driverNo;

        #region 시너지 출력부분
        if (TempDriverInt == 13 || TempDriverInt == 14)
        {
            NGUITools.SetActive(m_HandolSynergyObj, true);

            switch (TempDriverInt)
            {
                case 13:
                    // 드라이버 시너지 추가
                    synergyLabel.text = Localization.instance.Get("Bonus_602");
                    break;
                case 14:
                    //시너지 추가
                    synergyLabel.text = Localization.instance.Get("Bonus_Napoli");
                    break;
            }
            
        }
        else
        {
            NGUITools.SetActive(m_HandolSynergyObj, false);
        }
        #endregion

		// The sprite takes driverNo as is, and the text keys use driverNo + 1: driverNo 3 gives
		// sprite "PTDriverPc3" and keys "Char4" and "Char4Exp".
		driverInfoSprite.spriteName = "PTDriverPc" + TempDriverInt;

        TempDriverInt = TempDriverInt + 1;

        driverInfoLabel[0].text = Localization.instance.Get("Char" + TempDriverInt);
        driverInfoLabel[1].text = Localization.instance.Get("Char" + TempDriverInt + "Exp");

        // The equip-slot decision uses CRSystem's best-driver client index, not driverNo. For the
        // listed indices, driver-bound equip items are cleared and the slot panel hidden; for any
        // other index the panel is shown and its slot info sent.
        int tempDriverClient = CRSystem.instance.GetBestDriveClientIndex();

        if (tempDriverClient >= 8 && tempDriverClient <= 14 ||
            tempDriverClient == 17 || tempDriverClient == 18 ||
            tempDriverClient == 22 || tempDriverClient == 24 || tempDriverClient == 26 ||
            tempDriverClient == 28)
        {
            // 히든 캐릭터
            PlayerDataBase.instance.ClearEquipItemByDriver();
            UpdataEquipSlotUIShow(false);
        }
        else
        {
            UpdataEquipSlotUIShow(true);
            equipUI.SendSlotInfo ();
        }
    }

    /// <summary>
    /// Fixed button handlers that pass server indices: _0 through _7 pass their own number, while
    /// _8, _9 and _10 pass 15, 16 and 19.
    /// </summary>
    void OnChoiceDriver_0()
    {
        OnBuyOrSelectNormalDriver(0);
    }

    void OnChoiceDriver_1()
    {
        OnBuyOrSelectNormalDriver(1);
    }

    void OnChoiceDriver_2()
    {
        OnBuyOrSelectNormalDriver(2);
    }

    void OnChoiceDriver_3()
    {
        OnBuyOrSelectNormalDriver(3);
    }

    void OnChoiceDriver_4()
    {
        OnBuyOrSelectNormalDriver(4);
    }

    void OnChoiceDriver_5()
    {
        OnBuyOrSelectNormalDriver(5);
    }

    void OnChoiceDriver_6()
    {
        OnBuyOrSelectNormalDriver(6);
    }

    void OnChoiceDriver_7()
    {
        OnBuyOrSelectNormalDriver(7);
    }

    void OnChoiceDriver_8()
    {
        OnBuyOrSelectNormalDriver(15);
    }

    void OnChoiceDriver_9()
    {
        OnBuyOrSelectNormalDriver(16);
    }

    void OnChoiceDriver_10()
    {
        OnBuyOrSelectNormalDriver(19);
    }

    /// <summary>
    /// An owned, unselected driver gets a select request. An owned, selected driver only matters
    /// when the random driver is attached, in which case the random driver is unequipped. An
    /// unowned driver gets either a buy confirmation or a prompt to open the trophy shop.
    /// </summary>
    void OnBuyOrSelectNormalDriver(long choiceDriver)
    {
        DriverData driverData = DriverDataBase.inst.GetDriverDataFromServerIndex(choiceDriver);

        CRSystem.Driver driverInfoData = CRSystem.instance.driverList[choiceDriver];

        if (driverInfoData.haveDriver)
        {
            if (!driverInfoData.isSelect)
            {
                m_TempCurSelectedNormalDriver = choiceDriver;

                StartCoroutine(RequestSelectCharacter((int)choiceDriver));
            }
            else
            {
				RandomDriverData randomdd = DriverDataBase.inst.randomDriverdata;
                if (randomdd.isAttached)
                {
					StartCoroutine(SendPacketSelectRandomDriver(false));
                }
            }
        }
        else
        {
            // The cost comes from the entry's label text, and int.Parse throws if that text is not
            // a plain integer.
            payDriver = int.Parse(driverScrollList[choiceDriver].dirverScroll.driverCost.text);

            // Equal amounts are enough: 3000 trophies against a cost of 3000 offers the purchase.
            if (PlayerDataBase.instance.trophyCount >= payDriver)
            {
                string stateLabelName = driverData.clientIndex + "_Name_Label";

                UILabel labelDriverName = local.GetLabel(stateLabelName);

                m_TempCurSelectedNormalDriver = choiceDriver;

                // The OK button calls OnNormalDriverBuyOk by name, and the entry's displayed name
                // is passed as the message argument.
                PopUp.Create(
                    PopUp.eStyle.OkCancel,
                    this.gameObject,
                    "OnNormalDriverBuyOk",
                    null,
                    "BuyChar",
                    new object[] { driverScrollList[choiceDriver].dirverScroll.driverName.text });
            }
            else
            {
                PopUp.Create(
                    PopUp.eStyle.OkCancel,
                    this.gameObject,
                    "OnViewTrophy",
                    null,
                    "ShortTrophy");
            }
        }
    }

    /// <summary>
    /// Shows the loading overlay, waits for the command to finish, reads its result, and then
    /// destroys the command and releases the overlay before branching on success. A failure only
    /// shows the server error code, leaving selection state unchanged.
    /// </summary>
    IEnumerator RequestSelectCharacter(int characterIndex)
    {
        Loading.Create("RequestSelectCharacter");

        ODSelectCharacterCommand command = OANetCommand.MakeInstance<ODSelectCharacterCommand>();
        command.Init(characterIndex);

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;

        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess)
        {
			// 캐릭터 장착
			SelectDriverCompleteServer();
        }
        else
        {
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
        }
    }

    void SelectDriverCompleteServer()
    {
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("[DriverMain::SelectDriverCompelteServer]");
        }

        Loading.ReleaseObject();

        StartCoroutine(_SelectDriverCompleteServer());
    }

    /// <summary>
    /// The loop body runs once and ends at the break. SelectDriver updates CRSystem first; then the
    /// player's equipped driver is set either through the random-driver unequip path or directly
    /// from the chosen driver's client index.
    /// </summary>
    IEnumerator _SelectDriverCompleteServer()
    {
        while (true)
        {
            if (Glocalization.instance.spec.isDebugLog)
            {
                Debug.Log("****************************************// choiceDriver : " + m_TempCurSelectedNormalDriver);
            }
            
            DriverData driverData = DriverDataBase.inst.GetDriverDataFromServerIndex(m_TempCurSelectedNormalDriver);

            int selectedDriverType = driverData.clientIndex;

            CRSystem.instance.SelectDriver(m_TempCurSelectedNormalDriver);

            NGUITools.PlaySound(driverScrollList[m_TempCurSelectedNormalDriver].dirverScroll.equipSound);

            RandomDriverData randomData = DriverDataBase.inst.randomDriverdata;

            if (randomData.isHave && randomData.isAttached)
            {
                // Unequipping the random driver sets driverNo from CRSystem's main equip and
                // refreshes all panels itself, so no refresh follows here.
                yield return StartCoroutine(SendPacketSelectRandomDriver(false));
            }
            else
            {
                // 해당 드라이버 장착
                DriverData data = DriverDataBase.inst.GetDriverDataFromServerIndex(m_TempCurSelectedNormalDriver);

                // Set before UpdateUIAll because the equipped-driver panel reads
                // Player.instance.driverNo.
                Player.instance.driverNo = data.clientIndex;

                UpdateUIAll();
            }
            
            break;
        }
    }

    void SelectDriverFailServer()
    {
        Loading.ReleaseObject();
    }

    /// <summary>
    /// Called by name from the confirm popup, and buys the index stored when that popup was opened.
    /// </summary>
    void OnNormalDriverBuyOk()
    {
        StartCoroutine(RequestBuyCharacter((int)m_TempCurSelectedNormalDriver));
    }

    /// <summary>
    /// Same request pattern as RequestSelectCharacter, but it sends a buy command; on success the
    /// response data is read by BuyDriverAndAttachProcess.
    /// </summary>
    IEnumerator RequestBuyCharacter(int characterIndex)
    {
        Loading.Create("RequestBuyCharacter");

        //트로피 차감 요청해야하는 패킷 부분
        ODBuyCharacterCommand command = OANetCommand.MakeInstance<ODBuyCharacterCommand>();
        command.Init(characterIndex);

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;

        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess)
        {
            BuyDriverCompleteServer();
        }
        else
        {
            PopUp.Create(PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode);
        }
    }

    void BuyDriverCompleteServer()
    {
        Loading.ReleaseObject();

        StartCoroutine(BuyDriverAndAttachProcess());
    }

    /// <summary>
    /// Runs once. It reads the cached buy response, applies its mission data, selects and sounds
    /// the bought driver, and refreshes the UI or unequips the random driver. It then logs the
    /// purchase and stores the remaining trophies.
    /// </summary>
    IEnumerator BuyDriverAndAttachProcess()
    {
        while (true)
        {
            Loading.ReleaseObject();


            HTTP_BuyCharacter recvData = (HTTP_BuyCharacter)HTTP_Recv.instance.GetRecvData("HTTP_BuyCharacter");

            bool isCollectAllMission = CRSystem.instance.SetMission(recvData.missions, false);

            DriverData driverData =
                    DriverDataBase.inst.GetDriverDataFromServerIndex(m_TempCurSelectedNormalDriver);

            int selectedDriverType = driverData.clientIndex;

            int buyDriverIndex = (int)m_TempCurSelectedNormalDriver;

            CRSystem.instance.SelectDriver(m_TempCurSelectedNormalDriver);

            NGUITools.PlaySound(driverScrollList[m_TempCurSelectedNormalDriver].dirverScroll.equipSound);

            RandomDriverData randomData = DriverDataBase.inst.randomDriverdata;

            if (randomData.isHave && randomData.isAttached)
            {
                yield return StartCoroutine(SendPacketSelectRandomDriver(false));
            }
            else
            {
                UpdateUIAll();
            }

            // Computed before trophyCount is overwritten: 3500 held and 500 remaining logs 3000
            // used.
            long useTrophy = PlayerDataBase.instance.trophyCount - recvData.remainTrophyCnt;

            Generic_HTTP_Log.DriverBuy(buyDriverIndex, useTrophy, recvData.remainTrophyCnt);

            PlayerDataBase.instance.trophyCount = recvData.remainTrophyCnt;

            payDriver = 0;

            haveDriverCount++;
            
            break;
        }
    }

    /// <summary>
    /// When the random driver is not owned, it checks gold against the first-buy price and opens
    /// either the gold shop prompt or the purchase question. When owned but not attached it equips
    /// it. An already attached random driver only triggers Debug.DebugBreak.
    /// </summary>
    void OnChoiceDriver_Random()
    {
        RandomDriverData driverdata = DriverDataBase.inst.randomDriverdata;

        if (!driverdata.isHave)
        {
			if (PlayerDataBase.instance.goldAmount < DriverDataBase.inst.randomFirstBuyGold)
            {
                PopUp.Create(
                    PopUp.eStyle.OkCancel,
                    this.gameObject,
                    "OnBuyGold",
                    string.Empty,
                    "GoldEmpty");
            }
            else
            {
                PopUp.Create(
                    PopUp.eStyle.OkCancel,
                    this.gameObject,
                    "OnBuyRandomDriver",
                    string.Empty,
                    "QuestionRandomDriverBuy");
            }
        }
        else
        {
            if (driverdata.isAttached == false)
            { 
				StartCoroutine(SendPacketSelectRandomDriver(true));
             }
            else
            {
                Debug.DebugBreak();
            }
        }
    }

    void OnBuyRandomDriver()
    {
        RandomDriverPopup.Create(m_RandomPopHandle, this);
    }

    /// <summary>
    /// Only a Done result equips the new random driver; a Cancel, which the popup sends when its
    /// purchase query fails, does nothing.
    /// </summary>
    void OnRandomPopFinished(PopupResult result)
    {
        if (result.resultType == PopupResult.eResultType.Done)
        {
            StartCoroutine(SendPacketSelectRandomDriver(true));
        }
    }

    /// <summary>
    /// The overlay stays up for the whole call, and every path reaches the release at the end. On a
    /// network error or a failed reply the loop breaks with at most a debug log, and the random
    /// driver's attach state and the UI are left untouched.
    /// </summary>
    public IEnumerator SendPacketSelectRandomDriver(bool isEquip)
    {
        Loading.Create("SendPacketSelectRandomDriver");

        while (true)
        {
            RandomDriverData randomData = DriverDataBase.inst.randomDriverdata;


            long randomDriverIndex = randomData.driverData.randomIndex;

            NetQuery.SelectRandomDriver query = new NetQuery.SelectRandomDriver();
            query.Set((int)randomDriverIndex, isEquip);

            NetDispatcherResult dispatcherResult = new NetDispatcherResult();

            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));

            if (dispatcherResult.isNetError)
            {
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("NetQuery.SelectRandomDriver networkError");
                }

                break;
            }

            if (!dispatcherResult.isSuccess)
            {
                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log("NetQuery.SelectRandomDriver Fail : " + dispatcherResult.errorCode);
                }

                break;
            }

            if (isEquip)
            { 
                // Equipping marks the random driver attached and makes its server index CRSystem's
                // selected driver.
                randomData.Attach(true);                

                CRSystem.instance.SelectDriver(randomData.driverData.serverIndex);
            }
            else
            {
                randomData.Attach(false);

                // Unequipping hands the equipped slot back to CRSystem's main driver by client
                // index.
                Player.instance.driverNo = CRSystem.instance.GetMainDriverEquipClientIndex();
            }

            UpdateUIAll();

            break;
        }

        Loading.ReleaseObject();
    }

    void BuyDriverFailServer()
    {
        Loading.ReleaseObject();
    }

    void OnViewTrophy()
    {
        ShopTrophy.Create(HTTP.instance.accountSeq);
    }

    void OnBuyGold()
    {
        Vector3 pos = new Vector3(0f, 0f, -400f);

        GoldMain.Create(pos);
    }
    
    /// <summary>
    /// Clears isSelect on positions 0 through GetDriverListCount() - 1 only.
    /// </summary>
    public void RandomDriverEquip()
    {
        for (int index = 0; index < DriverDataBase.inst.GetDriverListCount(); index++)
        {
            CRSystem.instance.driverList[index].isSelect = false;
        }
    }

    /// <summary>
    /// Same cost and label toggling as UpdateNormalDriverUnitUI, except that every owned driver
    /// shows "CharEuip" whatever its selection state.
    /// </summary>
    public void ReleaseAllOriginDriverState()
    {
        for (int i = 0; i < DriverDataBase.inst.GetDriverListCount(); ++i)
        {
            if (!CRSystem.instance.driverList[i].haveDriver)
            {
                NGUITools.SetActive(costInfo[i], true);

                string stateLabelName = i + "_Driver_Label";

                local.SetLabelActive(stateLabelName, false);
            }
            else
            {
                NGUITools.SetActive(costInfo[i], false);

                string stateLabelName = i + "_Driver_Label";

                if (Glocalization.instance.spec.isDebugLog)
                {
                    Debug.Log(stateLabelName);
                }

                local.SetLabelActive(stateLabelName, true);

                local.SetLocalize(stateLabelName, "CharEuip");
            }
        }
    }

    /// <summary>
    /// Toggles the whole equip-slot UI object rather than single slots.
    /// </summary>
    public void UpdataEquipSlotUIShow(bool isShow)
    {
        NNUtil.SetActive(equipUI.gameObject, isShow);
    }
}
