/*
 * Holds the client's shared session state for a racing game: selected driver, race items, friend
 * rankings, versus matches, equipment inventory, login flags and a few persisted settings. One
 * lazily created instance is reached through inst or instance, and other systems feed it server
 * replies (login, user info, character list, rank, versus list, game start, inventory, slots)
 * through its Update* and Set* methods. Ranking data flows from HTTP_Recv into three per-mode
 * lists (Drive, Boss, Total) that are merged, summed and sorted here. Versus data must be loaded
 * before rankings are rebuilt, because rank rows read the versus list to set their in-match flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Field initializers (rank list array, previous rank list, drop alphabet dictionary) run before
/// the constructor body, so the constructor can fill them right away.
/// </summary>
public class CRSystem
{
    /// <summary>
    /// Tab order of the lobby; MaxCount evaluates to 6, the same as lobbyTabPageCount.
    /// </summary>
    public enum eLobbyTabPage
    { 
        RankPage = 0,
        ShopPage,
        MyCarHousePage,
        DriverPage,
        MailboxAndInvitePage,
        EquipmentPage,
        MaxCount
    }

    private bool m_IsAgreeOnUsePrivacy = true;
    public bool isAgreeOnUsePrivacy
    {
        get { return m_IsAgreeOnUsePrivacy; }
        set { m_IsAgreeOnUsePrivacy = value; }
    }

    /// <summary>
    /// Values are sparse: 20 to 31 and others have no member, so casting those numbers and calling
    /// ToString yields digits rather than a name. Count follows EndBossMission and so equals 54.
    /// </summary>
    public enum eMission
    {
        none = 0,
        mission1 = 1,
        mission2 = 2,
        mission3 = 3,
        mission4 = 4,
        mission5 = 5,
        mission6 = 6,
        mission7 = 7,
        mission8 = 8,
        mission9 = 9,
        mission10 = 10,
        mission11 = 11,
        mission12 = 12,
        mission13 = 13,
        mission14 = 14,
        mission15 = 15,
        mission16 = 16,
        mission17 = 17,
        mission18 = 18,
        mission19 = 19,
        mission32 = 32,
		mission37 = 37,

        StartBossMission = 49,
        mission50 = 50,
        mission51 = 51,
        mission52 = 52,
        EndBossMission = 53,

        Count,
    }

    public static bool isScreenRotation = false;

    public static bool isViewInviteEvent = false;

    /// <summary>
    /// Lazy singleton: the first read builds a CRSystem, which also resets rank lists and the drop
    /// alphabet. Assigning null makes the next read build a fresh instance with all state at its
    /// defaults.
    /// </summary>
    public static CRSystem inst
    {
        get
        {
            if (_singletonInst == null)
            {
                _singletonInst = new CRSystem();
                return _singletonInst;
            }
            else
            {
                return _singletonInst;
            }
        }
        set
        {
            _singletonInst = value;
        }
    }
    private static CRSystem _singletonInst = null;

    /// <summary>
    /// Alias of inst; reading or writing either one affects the same shared instance.
    /// </summary>
    public static CRSystem instance
    {
        get { return inst; }
        set { inst = value; }
    }

    /// <summary>
    /// Called once per instance; calling InitDropAlphabet again on the same instance would hit
    /// Dictionary.Add with existing keys and throw.
    /// </summary>
    public CRSystem()
    {
        InitRankDataAll();
        prevRankDataList.Clear();
        InitDropAlphabet();
    }

    /// <summary>
    /// Compile-time constant, so changing it needs every dependent assembly rebuilt.
    /// </summary>
    public const int lobbyVersion = 3;

    public bool applicationPause = false;

    public const float limitCameraFOV = 65;

    /// <summary>
    /// Starts at -1 instead of 0, which lets callers tell "not set yet" apart from zero wins.
    /// </summary>
    public int VersusWinCount = -1;

    public enum eMode
    {
        Lobby,
        Game
    }
    public eMode mode;
    /// <summary>
    /// Read-only alias of mode.
    /// </summary>
    public eMode 選択中のリザルト
    {
        get { return mode; }
    }

    public string recipientUserId;
    public long accountSeq;
    /// <summary>
    /// Wraps accountSeq; both names read and write the same field.
    /// </summary>
    public long myAccountSeq
    {
        get { return accountSeq; }
        set { accountSeq = value; }
    }
    public string deviceID;

    public bool isTrigger;
    public enum eOSPlatform
    {
        Unknow,
        ANDROID,
        IPHONE
    }
    public eOSPlatform platform;

    public enum ePlayLevel
    {
        None = -1,
        Normal,
        Boss,
        TimeAttack,
        Huddle,
        Easy
    }
    public ePlayLevel level;
    public ePlayLevel playLevel
    {
        get { return level; }
        set { level = value; }
    }
    /// <summary>
    /// Read-only alias of level; playLevel is the writable one.
    /// </summary>
    public ePlayLevel 選択中のプレイレベル
    {
        get { return level; }
    }

    public enum ePlayMode
    {
        NormalPlay = 0,
        MaxCount
    }
    public ePlayMode playmode;

    public long vResult;
    public long vScore;

    public enum eDormancyRewardType
    {
        Car = 0,
        Gold,
        MaxCount
    }
    public long vGold;
    public long vTrophy;
    public int selectBoss;
    public bool isShowDormancyReward;
    public eLobbyTabPage lobbyTabPage;
    private bool isNewBadge;
    private bool isNewBadgeDriver;
    /// <summary>
    /// Keyed by character number; built once by InitDriver and left null until then, so driver
    /// methods that index it need InitDriver to have run first.
    /// </summary>
    public Dictionary<long, Driver> driverList;
    private int driverCount = 0;
    /// <summary>
    /// Starts at 0, which matches the driver InitDriver marks as selected, so a first
    /// SelectDriver(0) returns early without changing state.
    /// </summary>
    private long selectedDriverNo = 0;
    private long prevDriverNo = 0;
    private long soldDriverNo = 0;
    private long receivedDriverNo = 0;
    private bool isSelectedDriverRandom = false;
    private bool isPrevDriverRandom = false;
    private int characterSuccessCount;
    public int[] driverNoSort;
    private int groupSelectType;
    public bool _isShow;
    public bool _isShowSubMenu;
    public bool _isShowDriveinfo;
    private eRankType m_MemorizedRankType;
    public bool _isOpen;
    private int bagCount;
    private string testCharacterName;
    private bool _showMessageTuto;
    public int indexTuning;
    public int normalCurSelectIndex;
    public bool isGuestLogin;
    public bool m_IsCarBtn = true;
    public int mRecivedTransitionCarNumber;
    public bool isRecordUpdate;
    public bool m_isMyTotalRank;
    public int m_compareRank;
    public int TimeAttackPlayerLastWeekRank;
    public string tARemainDueTime;
    public long デフォルトコース番号;
    public long mUsedCamera;
    public long server_time;
    public string blockingQueryString;
    public string successQueryString;
    public string m_logPlayerRival;
    public string m_logPlayerOther;
    public string m_logAIOther;
    public static long g_arrangement;

    /// <summary>
    /// Equal to (int)eLobbyTabPage.MaxCount, which is 6.
    /// </summary>
    public readonly int lobbyTabPageCount = 6;

    public List<VersusData> versusRival = new List<VersusData>();
    public long versusAccountSeq;
    public long versusReceivedSeqNo;
    public long versusApplyMeSeqNo;
    public eRankType versusRankType;
    public string newStartDate;
    public List<InviteData> inviteFriend = new List<InviteData>();
    public Hashtable hashList = new Hashtable();
    /// <summary>
    /// Backing store for the flag and counter properties further down; a missing key reads as
    /// false, 0 or default(T).
    /// </summary>
    private Hashtable _arrList = new Hashtable();

    /// <summary>
    /// Per-character ownership and selection flags for non-random drivers.
    /// </summary>
    public class Driver
    {
        private long _characterNo;
        private bool _isSelect;
        private bool _haveDriver;

        public Driver()
        {

        }

        public long characterNo
        {
            get { return _characterNo; }
            set { _characterNo = value; }
        }

        public bool isSelect
        {
            get { return _isSelect; }
            set { _isSelect = value; }
        }
        public bool haveDriver
        {
            get { return _haveDriver; }
            set { _haveDriver = value; }
        }
    }

    /// <summary>
    /// Resets only the play mode, gold and result; vScore and vTrophy keep their values.
    /// </summary>
    public void ClearVersusMode()
    {
        playmode = ePlayMode.NormalPlay;
        vGold = 0;
        vResult = 0;
    }

    public eLobbyTabPage currentLobbyTabPage
    {
        get { return lobbyTabPage; }
        set { lobbyTabPage = value; }
    }

    public bool newBadge
    {
        get { return isNewBadge; }
        set { isNewBadge = value; }
    }

    public bool newBadgeDriver
    {
        get { return isNewBadgeDriver; }
        set { isNewBadgeDriver = value; }
    }

    /// <summary>
    /// Rebuilds driver ownership from the server character list. Flags are cleared first, so any
    /// character missing from the reply ends up not owned and not selected.
    /// </summary>
    public void UpdateDriverData(HTTP_GetCharacterList a_Data)
    {
        _ResetDriverData();

        // Random drivers are not stored in driverList; they live in randomDriverdata, which is
        // reinitialised from the reply.
        DriverDataBase.inst.randomDriverdata.Clear();

        bool isHaveDefaultDriver = false;
        for (int i = 0; i < a_Data.charactersCount; ++i)
        {
            int characterType = a_Data.characterType(i);
            bool isSelected = a_Data.isSelected(i);
            DriverData driverData = DriverDataBase.inst.GetDriverDataFromServerIndex(a_Data.characterNo(i));
            if (driverData.isRandom)
            {
                // Init gets the selection flag as well, so the random driver's own data records
                // whether it is the chosen one.
                DriverDataBase.inst.randomDriverdata.Init(driverData, isSelected);
                if (isSelected)
                {
                    isHaveDefaultDriver = true;
                    // A selected random driver sets the player's driver index directly and
                    // suppresses the fallback after the loop.
                    Player.instance.driverNo = driverData.clientIndex;
                }

            }
            else
            {
                driverList[driverData.serverIndex].haveDriver = true;
                // Writing isSelect here matters when the selected character already equals
                // selectedDriver: SelectDriver then returns early, and without this line the reset
                // would leave it unselected.
                driverList[driverData.serverIndex].isSelect = isSelected;
            }

            // Every selected entry goes through SelectDriver, so selectedDriver, prevDriver and
            // the random flags stay consistent with the reply.
            if (isSelected)
            {
                SelectDriver(driverData.serverIndex);
            }
        }

        // If no random driver was selected, the player index falls back to whatever
        // selectedDriverNo now holds, which is either the non-random selection from this reply or
        // the earlier one.
        if (!isHaveDefaultDriver)
        {
            Player.instance.driverNo = GetBestDriveClientIndex();
        }
    }

    /// <summary>
    /// Clears flags only; entries stay in driverList and keep their characterNo.
    /// </summary>
    private void _ResetDriverData()
    {
        foreach (KeyValuePair<long, Driver> pair in driverList)
        {
            pair.Value.haveDriver = false;
            pair.Value.isSelect = false;
        }
    }

    public int Count
    {
        get { return driverCount; }
        set { driverCount = value; }
    }
    public long selectedDriver
    {
        get { return selectedDriverNo; }
        set { selectedDriverNo = value; }
    }
    public long prevDriver
    {
        get { return prevDriverNo; }
        set { prevDriverNo = value; }
    }
    public long soldDriver
    {
        get { return soldDriverNo; }
        set { soldDriverNo = value; }
    }
    public long receivedDriver
    {
        get { return receivedDriverNo; }
        set { receivedDriverNo = value; }
    }

    public bool selectedDriverRandom
    {
        get { return isSelectedDriverRandom; }
        set { isSelectedDriverRandom = value; }
    }
    public bool prevDriverRandom
    {
        get { return isPrevDriverRandom; }
        set { isPrevDriverRandom = value; }
    }

    public int successCount
    {
        get { return characterSuccessCount; }
        set { characterSuccessCount = value; }
    }

    /// <summary>
    /// Builds the driver table once from the driver database, keeping the list positions of
    /// non-random entries. The null check makes repeated calls do nothing.
    /// </summary>
    public void InitDriver()
    {
        if (driverList != null) return;

        List<DriverData> dataList = DriverDataBase.inst.GetDriverList();
        int amount = dataList.Count;
        List<int> driverArray = new List<int>();
        for (int i = 0; i < amount; ++i)
        {
            if (!dataList[i].isRandom)
            {
                driverArray.Add(i);
            }
        }
        // Example: if positions 0 to 5 exist and position 2 is random, the table gets keys 0, 1,
        // 3, 4 and 5.
        InitDriver(driverArray.ToArray());
    }

    /// <summary>
    /// Precondition: arr must contain 0, because key 0 is marked owned and selected below;
    /// otherwise the indexer throws KeyNotFoundException.
    /// </summary>
    private void InitDriver(int[] arr)
    {
        if (driverList != null) return;

        this.Count = arr.Length;

        this.driverNoSort = new int[Count];
        // driverNoSort ends up referring to the caller's array itself, so later changes through
        // either name are visible through both.
        this.driverNoSort = arr;

        driverList = new Dictionary<long, Driver>();
        for (int i = 0; i < Count; ++i)
        {
            Driver driver = new Driver();
            driver.characterNo = arr[i];
            driverList.Add(arr[i], driver);
        }

        // Character 0 starts owned and selected, which matches selectedDriverNo's initial value of
        // 0.
        driverList[0].haveDriver = true;
        driverList[0].isSelect = true;

        Player.instance.driverNo = 0;
    }

    public int driverGroup
    {
        get { return groupSelectType; }
        set { groupSelectType = value; }
    }

    /// <summary>
    /// Moves the selection to number and records the old one in prevDriver. A non-random number
    /// must be a key in driverList. Selecting the current driver does nothing at all, including not
    /// updating Player.instance.driverNo.
    /// </summary>
    public void SelectDriver(long number)
    {
        if (selectedDriver == number) return;

        prevDriver = selectedDriver;
        selectedDriver = number;

        // update the selected character.
        DriverData driverdata = DriverDataBase.inst.GetDriverDataFromServerIndex(number);
        // Random drivers have no driverList entry, so only the random flag changes for them.
        if (driverdata.isRandom)
        {
            isSelectedDriverRandom = true;
        }
        else
        {
            driverList[selectedDriver].isSelect = true;
            driverList[selectedDriver].haveDriver = true;
            isSelectedDriverRandom = false;
        }

        // Player data stores the client index, not the server number used as the driverList key.
        Player.instance.driverNo = driverdata.clientIndex;   // update playerdata default character index

        // update the another characters are not selected.
        driverdata = DriverDataBase.inst.GetDriverDataFromServerIndex(prevDriver);
        // The previous driver is unselected only when it is non-random; a random previous driver
        // only sets isPrevDriverRandom.
        if (driverdata.isRandom)
        {
            isPrevDriverRandom = true;
        }
        else
        {
            driverList[prevDriver].isSelect = false;
            isPrevDriverRandom = false;
        }
    }

    /// <summary>
    /// Looks up the client index of the currently selected driver.
    /// </summary>
    public int GetBestDriveClientIndex()
    {
        DriverData driverdata = DriverDataBase.inst.GetDriverDataFromServerIndex(selectedDriverNo);
        return driverdata.clientIndex;
    }

    /// <summary>
    /// When the selected driver is random, the previous driver's client index is returned instead,
    /// so equipment always maps to a concrete character.
    /// </summary>
    public int GetMainDriverEquipClientIndex()
    {
        DriverData driverdata = DriverDataBase.inst.GetDriverDataFromServerIndex(selectedDriverNo);
        if (driverdata.isRandom)
        {
            driverdata = DriverDataBase.inst.GetDriverDataFromServerIndex(prevDriverNo);
        }
        return driverdata.clientIndex;
    }

    /// <summary>
    /// Server index of the selected driver, narrowed from long to int.
    /// </summary>
    public int GetBestDriverServerIndex()
    {
        DriverData driverdata= DriverDataBase.inst.GetDriverDataFromServerIndex(selectedDriverNo);
        return (int)driverdata.serverIndex;
    }

    /// <summary>
    /// Prepares state at race start: stores the race value, rebuilds the item list and counts from
    /// the reply, applies missions, deducts tries and sends the race-start log. The item list and
    /// counts are cleared first, so nothing carries over from a previous race.
    /// </summary>
    public void UpdateServerData(NetRecive.GameStart a_Data, CarDynamicData a_CarData)
    {
        raceValue = a_Data.velocity;

        RemoveItemList();

        if (currentItemCount == null) currentItemCount = new ItemInfo();
        currentItemCount.ClearData();

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        if (a_Data.items != null)
        {
            for (int i = 0; i < a_Data.iCount; ++i)
            {
                List<eItemCode> itemList;
                // One server item code can expand into several client item codes; each expanded
                // code gets the same count and flags.
                ItemDataBase.inst.GetItemIndexFromRandomIndex(a_Data.getItemCode(i), out itemList);

                for (int j = 0; j < itemList.Count; ++j)
                {
                    ItemUnit list = new ItemUnit();
                    list.itemCode = (int)itemList[j];
                    list.itemCount = a_Data.getItemCount(i);
                    list.autoUse = a_Data.getAutoUse(i);
                    list.used = a_Data.getUsed(i);

                    CRSystem.inst.AddItemList(list);
                    // SetItemCount overwrites, so when two server entries expand to the same code
                    // the later entry's count wins, and ToolBox is clamped to 0 or 1.
                    CRSystem.inst.currentItemCount.SetItemCount((eItemCode)list.itemCode, list.itemCount);

                    if(list.autoUse)
                    {
                        // Auto-use codes build a dash-separated string with a trailing dash; for
                        // example codes 2 and 5 give "2-5-".
                        sb.Append(list.itemCode);
                        sb.Append("-");
                    }
                }
                
            }
        }

        SetMission(a_Data.missions, false);

        // Mode strings used throughout this class: "001" for Normal/Drive, "002" for Boss, "003"
        // for TimeAttack. Any other level logs as "001".
        string gameModeStr = "001";
        int newWeekTryRemaimCnt = 1;
        if( CRSystem.inst.level == ePlayLevel.Boss )
        {
            gameModeStr = "002";
            newWeekTryRemaimCnt = 2;
        }
        else if ( CRSystem.inst.level == ePlayLevel.TimeAttack )
        {
            gameModeStr = "003";
        }
        // Boss races take two tries and all other levels take one, so a tire count of 5 becomes 3
        // after a Boss start.
        PlayerDataBase.instance.tireCount -= newWeekTryRemaimCnt;

        // The log is sent after the deduction, so it reports the remaining tire count.
        Generic_HTTP_Log.RacingStart(CRSystem.inst.GetBestDriveClientIndex(), a_CarData.index, PlayerDataBase.instance.goldAmount, PlayerDataBase.instance.tireCount, sb.ToString(), gameModeStr); 
    }

    public int getVersusListCount()
    {
        return versusRival.Count;
    }

    public ItemInfo currentItemCount
    {
        get { return _itemCount; }
        set { _itemCount = value; }
    }

    public void AddItemList(ItemUnit list)
    {
        itemList.Add(list);
    }

    public void RemoveItemList()
    {
        itemList.Clear();
    }

    /// <summary>
    /// Rebuilds item counts from the item list reply; itemList is emptied here and is refilled only
    /// by UpdateServerData.
    /// </summary>
    public void UpdateItemData(HTTP_GetItemList data)
    {
        currentItemCount.ClearData();

        itemList.Clear();
        for (int i = 0; i < data.itemsCount; ++i)
        {
            eItemCode itemType = (eItemCode)data.itemCode(i);
            int itemCount =  data.itemCount(i);
            currentItemCount.SetItemCount(itemType, itemCount);

            // Owning any code from TB_BestOil upward also marks one ToolBox, since those codes
            // come after ToolBox in eItemCode.
            if ( data.itemCode(i) >= (int)eItemCode.TB_BestOil  )
            {
                currentItemCount.SetItemCount( eItemCode.ToolBox, 1 );
            }
        }
    }

    private string m_recentCarName = "AVEO";
    public string recentCarName
    {
        get { return m_recentCarName; }
        // Writing the same value is skipped, which has the same effect as a plain assignment.
        set { if (m_recentCarName != value) m_recentCarName = value; }
    }
    /// <summary>
    /// Read-only alias of recentCarName.
    /// </summary>
    public string 選択中の車両名
    {
        get { return m_recentCarName; }
    }

    private PlayOption m_qualityData = new PlayOption();
    public bool IsEnableQuality(PlayOption.eQuality grade)
    {
        return m_qualityData.quality == grade;
    }
    public PlayOption.eQuality GetQuality()
    {
        return m_qualityData.quality;
    }
    /// <summary>
    /// Persists through PlayOption.SaveQuality right after updating the in-memory value, so both
    /// stay in step.
    /// </summary>
    public void SetQuality(PlayOption.eQuality grade)
    {
        m_qualityData.quality = grade;
        m_qualityData.SaveQuality();
    }

    public eRankType currentRankType
    {
        get
        {
            return m_MemorizedRankType;
        }
        set
        {
            m_MemorizedRankType = value;
        }
    }

    /// <summary>
    /// One list per eRankType from Drive to Total; Max is 3, so the array has three slots filled by
    /// InitRankDataAll.
    /// </summary>
    private List<RankData>[] rankDataList = new List<RankData>[(int)eRankType.Max];
    /// <summary>
    /// Holds last week's merged totals built by SetPrevRankData; it is separate from the three
    /// current lists.
    /// </summary>
    private List<RankData> prevRankDataList = new List<RankData>();

    private void InitRankDataAll()
    {
        for (int i = 0; i < (int)eRankType.Max; ++i)
        {
            rankDataList[i] = new List<RankData>();
        }
    }

    /// <summary>
    /// Clears contents but keeps the list objects, so references handed out earlier see the emptied
    /// lists.
    /// </summary>
    public void ClearRankDataAll()
    {
        for (int i = 0; i < (int)eRankType.Max; ++i)
        {
            rankDataList[i].Clear();
        }
    }

    /// <summary>
    /// Only values at or above Max are rejected with a log and null; callers must handle null.
    /// </summary>
    public List<RankData> GetRankDataList(eRankType rankType)
    {
        if (eRankType.Max <= rankType)
        {
            Debug.Log("CRSystem::GetRankData is OverFlow In Array");
            return null;
        }
        return rankDataList[(int)rankType];
    }

    /// <summary>
    /// Only Normal and Boss map to a list; every other level returns null.
    /// </summary>
    public List<RankData> GetRankDataList(ePlayLevel playLevel)
    {
        if (playLevel == ePlayLevel.Normal)
        {
            return rankDataList[(int)eRankType.Drive];
        }
        else if (playLevel == ePlayLevel.Boss)
        {
            return rankDataList[(int)eRankType.Boss];
        }

        return null;
    }

	public List<RankData> GetCurrentRankDataList()
	{
        // currentRankType starts at the enum default, Drive (0), until it is set.
        return rankDataList[(int)currentRankType];
	}

    public List<RankData> GetPrevRankDataList()
    {
        return prevRankDataList;
    }

    /// <summary>
    /// Linear scan for the row flagged isMe; returns null if the list has none.
    /// </summary>
    public RankData GetMyInfo(eRankType rankType)
    {
        List<RankData> rankList = rankDataList[(int)rankType];

        foreach (RankData data in rankList)
        {
            if (data.isMe == true)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Adds the player's score from the other mode: a Boss result adds the Drive score, a Normal
    /// result adds the Boss score, and other levels return result unchanged. Example: result 1200
    /// in Boss with a Drive row of 800 gives 2000.
    /// </summary>
    public int GetMyScore(int result)
    {
        int bossScore = result;
        if( level == ePlayLevel.Boss )
        {
            RankData myData = CRSystem.inst.GetMyInfo(eRankType.Drive);
            if( myData != null )
            {
                bossScore += myData.score;  
            }
        }
        else if ( level == ePlayLevel.Normal )
        {
            RankData myData = CRSystem.inst.GetMyInfo(eRankType.Boss);
            if( myData != null )
            {
                bossScore += myData.score;  
            }
        }

        return bossScore;
    }

    /// <summary>
    /// The TimeAttack branch checks the shared instance's current level, not the playLevel
    /// argument. For other levels, playLevel must be Normal or Boss, since any other value gives a
    /// null list and the foreach then throws.
    /// </summary>
    public RankData GetMyInfo(ePlayLevel playLevel)
    {
        if ( CRSystem.inst.level == ePlayLevel.TimeAttack )
        {
            return TimeAttackRankingDataBase.instance.GetMyRank();
        }
        else
        {
            List<RankData> rankList = GetRankDataList(playLevel);

            foreach (RankData data in rankList)
            {
                if (data.isMe == true)
                {
                    return data;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// First row whose accountSeq matches, or null; this lookup is what keeps accounts unique
    /// within a list.
    /// </summary>
    public RankData GetRankInfo(eRankType rankType, long accountSeq)
    {
        List<RankData> rankList = rankDataList[(int)rankType];

        foreach (RankData data in rankList)
        {
            if (data.accountSeq == accountSeq)
            {
                return data;
            }
        }

        return null;
    }

    public RankData GetRankInfo(ePlayLevel playLevel, long accountSeq)
    {
        List<RankData> rankList = GetRankDataList(playLevel);

        foreach (RankData data in rankList)
        {
            if (data.accountSeq == accountSeq)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Adds only when the account is not already in that list, so repeated adds of the same account
    /// keep the first object.
    /// </summary>
    public void AddRankData(eRankType rankType, RankData rankData)
    {
        RankData srcData = GetRankInfo(rankType, rankData.accountSeq);
        if (srcData == null)
        {
            rankDataList[(int)rankType].Add(rankData);
        }
    }

    /// <summary>
    /// Returns the first non-self row scoring strictly below score, in the list's current order. On
    /// a descending list like 500, 300, 200 with score 400, it returns the 300 row; equal scores
    /// never match.
    /// </summary>
    public RankData GetCompareRank(eRankType rankType, long score)
    {
        List<RankData> rankList = rankDataList[(int)rankType];
        foreach (RankData data in rankList)
        {
            if (data.isMe)
            {
                continue;
            }
            if (data.score < score)
            {
                return data;
            }
        }

        return null;
    }

    /// <summary>
    /// Same scan as the eRankType overload, but over the Normal or Boss list; other levels yield a
    /// null list.
    /// </summary>
    public RankData GetCompareRank(ePlayLevel level, long score)
    {
        List<RankData> rankList = GetRankDataList(level);

        foreach (RankData data in rankList)
        {
            if (data.isMe)
            {
                continue;
            }
            if (data.score < score)
            {
                return data;
            }
        }

        return null;
    }

    public void SortRank(eRankType rankType)
    {
        SortRank(rankDataList[(int)rankType]);
    }

    public void SortRank(ePlayLevel level)
    {
        List<RankData> rankList = GetRankDataList(level);
        SortRank(rankList);
    }

    /// <summary>
    /// Ascending comparison by score; SortRank reverses the result to get descending order.
    /// </summary>
    static int Compare_RankData(RankData src, RankData dest)
    {
        return src.score.CompareTo(dest.score);
    }

    /// <summary>
    /// Sorts by score, highest first, and writes consecutive ranks starting at 1. Example: scores
    /// 300, 500, 100 become 500 rank 1, 300 rank 2, 100 rank 3. List.Sort is not stable, so tied
    /// scores get distinct ranks in arbitrary order.
    /// </summary>
    public void SortRank(List<RankData> rankList)
    {
        rankList.Sort(Compare_RankData);
        rankList.Reverse();
        int rankCnt = 1;
        foreach (RankData data in rankList)
        {
            data.rank = rankCnt;
            rankCnt++;
        }
    }

    /// <summary>
    /// Fills the previous-week list with ten generated rows: scores 0 to 900 in steps of 100,
    /// accountSeq twice the index, and row 3 flagged isMe. It appends without clearing.
    /// </summary>
    public void MakeEditorModePrevRankDataList()
    {
        for (int i = 0; i < 10; ++i)
        {
            RankData driveData = new RankData();
            driveData.carClass = eCarClassType.S;
            driveData.carNo = i;
            driveData.score = 100 * i;
            driveData.gameMode = "001";
            driveData.accountSeq = i * 2;
            driveData.userId = "Test_" + i;
            driveData.nickname = "Test_" + i;
            driveData.isMe = i == 3 ? true : false;
            if (driveData.isMe)
            {
                driveData.userId = "Me_" + i;
                driveData.nickname = "Me_" + i;
            }
            prevRankDataList.Add(driveData);
        }

        SortRank(prevRankDataList);
    }

    /// <summary>
    /// Builds last week's merged ranking from the cached HTTP_PrevRank reply. Rows are grouped per
    /// account for Drive and Boss, and each account's total takes the sum of both scores. If no
    /// reply is cached, the existing list is left untouched.
    /// </summary>
    public void SetPrevRankData()
    {
        HTTP_PrevRank data = (HTTP_PrevRank)HTTP_Recv.instance.GetRecvData("HTTP_PrevRank");
        if (data == null)
        {
            Debug.Log("LastWeek Debuging  : PrevRankData Null");
            return;
        }
        prevRankDataList.Clear();

        Hashtable driveList = new Hashtable();
        Hashtable bossList = new Hashtable();
        Hashtable totalList = new Hashtable();

        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("ooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooooo    rank.friendsCount : " + data.friendsCount);
        }

        // Only the first Drive and first Boss row per account are kept; later duplicates are
        // ignored. Every account gets a total placeholder, including those with only other modes.
        for (int i = 0; i < data.friendsCount; ++i)
        {
            HTTP_GetRank.FriendInfo friendInfo = data.GetFriendInfo(i);            
            if (friendInfo.gameMode == "001")
            {
                if (!driveList.ContainsKey(friendInfo.accountSeq))
                {
                    RankData prevDriveData = new RankData();
                    SetDefaultRankData(prevDriveData, friendInfo);

                    driveList.Add(friendInfo.accountSeq, prevDriveData);
                }                                
            }
            else if (friendInfo.gameMode == "002")
            {
                if (!bossList.ContainsKey(friendInfo.accountSeq))
                {
                    RankData prevBossData = new RankData();
                    SetDefaultRankData(prevBossData, friendInfo);

                    bossList.Add(friendInfo.accountSeq, prevBossData);
                }
            }

            if(!totalList.ContainsKey(friendInfo.accountSeq))
            {
                RankData totalData = new RankData();
                totalData.accountSeq = friendInfo.accountSeq;
                totalList.Add(friendInfo.accountSeq, totalData);
            }                       
        }
           
        foreach (DictionaryEntry item in totalList)
        {
            RankData totalData = item.Value as RankData;

            RankData driveData = null;
            if (driveList.ContainsKey(totalData.accountSeq))
            {
                driveData = driveList[totalData.accountSeq] as RankData;
            }

            RankData bossData = null;
            if (bossList.ContainsKey(totalData.accountSeq))
            {
                bossData = bossList[totalData.accountSeq] as RankData;
            }

            // The Drive row is the base when present, with Boss as the other; with no Drive row
            // the Boss row becomes the base.
            RankData copyData = driveData;
            RankData otherData = bossData;
            if (copyData == null)
            {
                copyData = bossData;
                otherData = null;
            }

            // Accounts that had neither a Drive nor a Boss row are dropped from the result.
            if (copyData == null)
            {
                continue;
            }

            // Display fields come from the higher-scoring mode, with Drive winning ties. Example:
            // Drive 300 and Boss 500 clone the Boss row and give a score of 800.
            RankData cloneData = copyData;
            int totalScore = copyData.score; 
            if( otherData != null )
            {
                totalScore += otherData.score;

                if (copyData.score < otherData.score)
                {
                    cloneData = otherData;
                }       
            }

            totalData.CloneSelf(cloneData);
            // The score is set after CloneSelf, because the clone copies the single-mode score.
            totalData.score = totalScore;
            prevRankDataList.Add(totalData);
        }

        // Hashtable order is unspecified, so sorting is what sets the final order and ranks.
        SortRank(prevRankDataList);

        driveList = null;
        bossList = null;
        totalList = null;
    }

    /// <summary>
    /// Rebuilds current rankings from the cached HTTP_GetRank reply. All three lists are cleared,
    /// rows are added per mode, each account gets one Total row, and missing Drive or Boss rows are
    /// padded so every Total row has both. Totals are then summed and all lists sorted. Without a
    /// cached reply nothing changes.
    /// </summary>
    public void SetRankData()
    {
        HTTP_GetRank data = (HTTP_GetRank)HTTP_Recv.instance.GetRecvData("HTTP_GetRank");
        if (data == null)
        {
            return;
        }

        ClearRankDataAll();        

        for (int i = 0; i < data.friendsCount; ++i)
        {
            HTTP_GetRank.FriendInfo friendInfo = data.GetFriendInfo(i);
            
            // Mode "003" rows are left out of all three lists.
            if (friendInfo.gameMode == "003")
            {                
                continue;
            }

            // 드라이브 랭킹
            if (friendInfo.gameMode == "001")
            {
                SetRankData(eRankType.Drive, friendInfo);
            }
            else if (friendInfo.gameMode == "002")
            {              
                SetRankData(eRankType.Boss, friendInfo);    
            }         

			// The first row for an account creates its Total entry; later rows for the same
			// account don't overwrite it.
			RankData rankIngo = GetRankInfo(eRankType.Total, friendInfo.accountSeq);
            if (rankIngo == null)
            {
                SetRankData(eRankType.Total, friendInfo);
            } 
        }
        
        List<RankData> rankList = GetRankDataList(eRankType.Total);

        foreach (RankData rankData in rankList)
        {
            RankData driveData = GetRankInfo(eRankType.Drive, rankData.accountSeq);
                        
            RankData bossData = GetRankInfo(eRankType.Boss, rankData.accountSeq);
     
            // A missing mode gets a zero-score placeholder cloned from the other mode, with carNo
            // -1, so UpdateTotalData always finds both rows.
            if (driveData == null)
            {
                driveData = new RankData();
                driveData.CloneSelf(bossData);
                driveData.score = 0;
                driveData.carNo = -1;
                AddRankData(eRankType.Drive, driveData);
            }

            if (bossData == null)
            {
                bossData = new RankData();
                bossData.CloneSelf(driveData);
                bossData.score = 0;
                bossData.carNo = -1;
                AddRankData(eRankType.Boss, bossData);
            }
                       
            // The Total row shows the car of the higher-scoring mode; on a tie the Boss car is
            // used because the test is strict.
            rankData.carNo = driveData.score > bossData.score ? driveData.carNo : bossData.carNo;
            rankData.carClass = driveData.score > bossData.score ? driveData.carClass : bossData.carClass;
        }

        UpdateTotalData();
        SortRankAll();
    }

    /// <summary>
    /// Total needs its scores re-summed before sorting; Drive and Boss are only re-sorted.
    /// </summary>
    public void CreateRank(eRankType rankType)
    {
        if (rankType == eRankType.Total)
        {
            UpdateTotalData();
        }
        SortRank(rankType);
    }

    /// <summary>
    /// TimeAttack ranks are sorted by their own database; Normal and Boss go through the local
    /// lists.
    /// </summary>
    public void CreateRank(ePlayLevel playLevel)
    {
        if (playLevel == ePlayLevel.TimeAttack)
        {
            TimeAttackRankingDataBase.instance.SortRank();
            return;
        }
        SortRank(playLevel);
    }

    public void SortRankAll()
    {
        SortRank(eRankType.Total);
        SortRank(eRankType.Drive);
        SortRank(eRankType.Boss);
    }

    /// <summary>
    /// Copies one friend row into rankData and decides whether it is the local player by comparing
    /// userId with the social platform's game server user ID. The local player's row takes its name
    /// and image from the user's own profile, and it also updates this instance's boastReject.
    /// </summary>
    public void SetDefaultRankData(RankData rankData, HTTP_GetRank.FriendInfo friendInfo)
    {
        rankData.accountSeq = friendInfo.accountSeq;
        rankData.canPresent = friendInfo.canPresent;
        rankData.sentPresent = friendInfo.sentPresent;		
        rankData.boastReject = friendInfo.boastReject;
        rankData.currentBoastReject = rankData.boastReject;
        rankData.score = friendInfo.score;
        rankData.carNo = friendInfo.carNo;
        rankData.carClass = GetCarClassType(friendInfo.carClass);
        rankData.versusAble = friendInfo.matchRejectFlag;
        rankData.grade = friendInfo.grade;
        rankData.userId = friendInfo.userId;
        rankData.isDormancy = friendInfo.isDormancy;
        rankData.gameMode = friendInfo.gameMode;

        // The ladder class number is shifted down by one, so ladderClassNo 1 maps to enum value 0.
        rankData.eGlobalRankClass = (GlobalRankingDefine.eClassType)(friendInfo.ladderClassNo - 1);

        SocialPlatformData.SocialPlatformFriendData appFriend = SocialPlatformDataBase.instance.friendDataList.GetAppFriendData(rankData.userId);
        SocialPlatformData.SocialPlatformUserData myData = SocialPlatformDataBase.instance.userData;

        if (rankData.userId == myData.gameServerUserID)
        {
            rankData.isMe = true;
            rankData.nickname = myData.nickName;
            rankData.imageUrl = myData.profileImageUrl;
            rankData.messagageBlock = false;
            CRSystem.inst.boastReject = rankData.boastReject;
        }
        else
        {
            rankData.isMe = false;
            // Other users' names, images and message block come from the app friend list looked up
            // by userId.
            rankData.messagageBlock = appFriend.isMessageBlocked;
            rankData.nickname = appFriend.nickName;
            rankData.imageUrl = appFriend.profileImageUrl;
        }
    }

    /// <summary>
    /// Reuses an existing row for the account when one exists, so it is refreshed in place;
    /// AddRankData then adds only new rows. versusIng reflects whether the account is in
    /// versusRival, so the versus list must be loaded first.
    /// </summary>
    public void SetRankData(eRankType rankType, HTTP_GetRank.FriendInfo friendInfo)
    {
		RankData rankData = GetRankInfo(rankType, friendInfo.accountSeq);
		if (rankData == null)
		{
			rankData = new RankData();         
		}

        SetDefaultRankData(rankData, friendInfo);

        VersusData versusData = GetAccountSeqVersusData(rankData.accountSeq);
        if (versusData != null)
        {
            rankData.versusIng = true;
        }
        else
        {
            rankData.versusIng = false;
        }
        AddRankData(rankType, rankData);
    }

    /// <summary>
    /// Sets each Total score to its Drive score plus its Boss score. Both rows must exist for every
    /// Total account, which SetRankData guarantees by padding; otherwise the lookups return null
    /// and the score read throws.
    /// </summary>
    public void UpdateTotalData()
    {
        foreach (RankData rankData in rankDataList[(int)eRankType.Total])
        {
			int totalScore = 0;
			
            RankData driveData = GetRankInfo(eRankType.Drive, rankData.accountSeq);			
			totalScore = driveData.score;

			RankData bossData = GetRankInfo(eRankType.Boss, rankData.accountSeq);
			totalScore += bossData.score;

            rankData.score = totalScore;
        }        
    }

    public void AddVersusData(VersusData versusData)
    {
        VersusData srcData = GetMatchVersusData(versusData.matchNo);
        if (srcData != null)
        {
            srcData = versusData;
        }
        else
        {
            versusRival.Add(versusData);
        }
    }

    /// <summary>
    /// Empties the whole versus list.
    /// </summary>
    public void RemoveVersusData()
    {
        versusRival.Clear();
    }

    /// <summary>
    /// Removes only the first match with that number; breaking right after Remove keeps the foreach
    /// from running over the changed list.
    /// </summary>
    public void RemoveVersusData(long matchNo)
    {
        foreach (VersusData vd in versusRival)
        {
            if (vd.matchNo == matchNo)
            {
                versusRival.Remove(vd);
                break;
            }
        }
    }

    /// <summary>
    /// First match against that opponent, or null.
    /// </summary>
    public VersusData GetAccountSeqVersusData(long versusAccountSeq)
    {
        foreach (VersusData vd in versusRival)
        {
            if (vd.versusAccountSeq == versusAccountSeq)
            {
                return vd;
            }
        }
        return null;
    }

    public VersusData GetMatchVersusData(long matchNo)
    {
        foreach (VersusData vd in versusRival)
        {
            if (vd.matchNo == matchNo)
            {
                return vd;
            }
        }

        return null;
    }

    /// <summary>
    /// Rebuilds the versus list from the cached HTTP_GetVersusList reply and then rebuilds
    /// rankings. A match is kept only when its opponent already has a Total row from the rankings
    /// loaded before this call. The list is cleared even when no reply is cached.
    /// </summary>
    public void SetVersusData()
    {
        HTTP_GetVersusList data = (HTTP_GetVersusList)HTTP_Recv.instance.GetRecvData("HTTP_GetVersusList");

        RemoveVersusData();

        if (data != null)
        {
            if (data.matchesCount > 0)
            {
                for (int i = 0; i < data.matchesCount; ++i)
                {
                    VersusData vsData = GetMatchVersusData(data.matchNo(i));
                    if (vsData == null)
                    {
                        vsData = new VersusData();
                    }

                    vsData.gameMode = data.gameMode(i);
                    vsData.carDestroy = data.carDestroy(i);
                    vsData.chacha = data.chacha(i);
                    vsData.distance = data.distance(i);
                    vsData.gold = data.gold(i);

                    vsData.matchNo = data.matchNo(i);
                    vsData.matchResult = data.matchResult(i);

                    vsData.score = data.score(i);
                    vsData.updateDate = data.updateDate(i);

                    vsData.versusAccountSeq = data.versusAccountSeq(i);
                    vsData.versusCarDestroy = data.versusCarDestroy(i);
                    vsData.versusChacha = data.versusChacha(i);

                    vsData.versusDistance = data.versusDistance(i);
                    vsData.versusGold = data.versusGold(i);
                    vsData.versusScore = data.versusScore(i);

                    vsData.rankData = GetRankInfo(eRankType.Total, data.versusAccountSeq(i));

                    if (vsData.rankData != null)
                    {
                        AddVersusData(vsData);
                    }
                }
            }
        }

        // Rankings are rebuilt after the versus list so each row's versusIng flag reflects the new
        // matches.
        SetRankData();
    }

    /// <summary>
    /// One row of a ranking list; the same type serves Drive, Boss and Total lists.
    /// </summary>
    public class RankData
    {
        public eCarClassType carClass;
        public bool canPresent;
        public bool sentPresent;
        public int carNo;
        public int rank;
        public int score;
        public string gameMode;
        public long accountSeq;
        public string userId;
        public string grade;
        public string nickname;
        public string imageUrl;
        public bool isMe;
        public bool boastReject;
        public bool currentBoastReject;
        public bool messagageBlock;
        public bool versusAble;
        public bool versusIng;
        public bool isDormancy;
        public int dormancyCount;
        public GlobalRankingDefine.eClassType eGlobalRankClass;
        public bool isDummy = false;

        public RankData()
        {
        }

        /// <summary>
        /// Field-by-field copy of every member from srcData; srcData must not be null.
        /// </summary>
        public void CloneSelf(RankData srcData)
        {
            this.carClass = srcData.carClass;
            this.canPresent = srcData.canPresent;
            this.sentPresent = srcData.sentPresent;
            this.carNo = srcData.carNo;
            this.rank = srcData.rank;
            this.score = srcData.score;
            this.gameMode = srcData.gameMode;
            this.accountSeq = srcData.accountSeq;
            this.userId = srcData.userId;
            this.grade = srcData.grade;
            this.nickname = srcData.nickname;
            this.imageUrl = srcData.imageUrl;
            this.isMe = srcData.isMe;
            this.boastReject = srcData.boastReject;
            this.currentBoastReject = srcData.currentBoastReject;
            this.messagageBlock = srcData.messagageBlock;
            this.versusAble = srcData.versusAble;
            this.versusIng = srcData.versusIng;

            this.isDormancy = srcData.isDormancy;
            this.dormancyCount = srcData.dormancyCount;

            this.eGlobalRankClass = srcData.eGlobalRankClass;
            this.isDummy = srcData.isDummy;
        }
    }

    /// <summary>
    /// One versus match from both sides, plus the opponent's Total ranking row.
    /// </summary>
    public class VersusData
    {
        public long matchNo;
        public string gameMode;
        public long score;
        public long gold;
        public long chacha;
        public long carDestroy;
        public long distance;
        public long versusAccountSeq;
        public long versusScore;
        public long versusGold;
        public long versusChacha;
        public long versusCarDestroy;
        public long versusDistance;
        public string matchResult;
        public string updateDate;
        public RankData rankData;
    }

    public class InviteData
    {
        public string userId;
        public string inviteDate;
        private bool _enable = true;

        public InviteData()
        {

        }

        public bool enable
        {
            get { return _enable; }
            set { _enable = value; }
        }
    }

    /// <summary>
    /// Linear search by user ID; returns null if none matches.
    /// </summary>
    public InviteData GetInviteUser(string userid)
    {
        foreach (InviteData invite in inviteFriend)
        {
            if (invite.userId == userid)
            {
                return invite;
            }
        }
        return null;
    }

    /// <summary>
    /// Applies login flags to the _arrList-backed properties and attendance data, stores the social
    /// user ID in PlayerPrefs, and then notifies the mailbox of new presents.
    /// </summary>
    public void SetLoginInfo(NetRecive.Login data)
    {
        isViewInviteEvent = true;

        isTakeTrophy = data.takeTrophy;
        newWeek = data.newWeek;
        isNewPresent = data.newPresent;
        isPurchased = data.purchased;
        newWeekFriendRankStarttime = data.newWeekStart;
        AttendDataBase.instance.m_AttendResultCode = data.attend_resultCode;
        AttendDataBase.instance.m_AttendDay = data.attend_ivalue;

        SocialPlatformData.SocialPlatformUserData SocialUserData = SocialPlatformDataBase.instance.userData;
        PlayerPrefs.SetString("SocialUserID", SocialUserData.userID);

        GameEventSystem.instance.OnMailBoxNewItem(isNewPresent);
    }

    /// <summary>
    /// Loads player data and selects the driver. A nonzero _selectedCharacterNo is one-based, so 3
    /// selects driver 2, while 0 falls back to _driverIdx. Car details and missions are applied
    /// only when currentUser is true.
    /// </summary>
    public void SetUserInfo(NetRecive.UserInfo data, bool currentUser)
    {
        PlayerDataBase.instance.SetServerData(data);
        isShowDormancyReward = data.isDormancyRewardPopup;
        int charIndex;
        if( data._selectedCharacterNo == 0 )
        {
            charIndex = data._driverIdx;
        }
        else
        {
            charIndex = data._selectedCharacterNo - 1;
        }
        // SelectDriver runs for every call, including when currentUser is false.
        SelectDriver(charIndex);

        if (currentUser)
        {
            // If the car index is unknown, the car name and levels are left unchanged and only a
            // log line is written.
            CarDynamicData carData = CarInfoManager.instance.GetCarDataByIndex(data._carIndex);
            if (carData != null)
            {
                recentCarName = carData.carName;

                carData.carSeq = data.carSeq;
                carData.accelLevel = data._engLeveL;
                carData.speedLevel = data._speedLeveL;
                carData.oilLevel = data._oilLeveL;
                carData.userCarClassType = GetCarClassType(data._userCarClassType);
                carData.isHaveCar = true;
            }
            else
            {
                Debug.Log("SetUserInfo() carInfo is null");
            }

            SetMission(data.mission, true);
        }
    }

    /// <summary>
    /// Matches str against member names of every value from 0 up to Count; numbers without a member
    /// never match. Returns Count when no name matches, for example for an empty string.
    /// </summary>
    public static eMission GetMission(string str)
    {
        for (int i = 0; i < (int)eMission.Count; ++i)
        {
            if (((eMission)i).ToString() == str)
            {
                return (eMission)i;
            }
        }
        return eMission.Count;
    }

    /// <summary>
    /// The int argument is ignored; this simply forwards.
    /// </summary>
    public bool SetMission(int[] mission, int value)
    {
        return SetMission(mission);
    }

    /// <summary>
    /// A null array returns false without touching car missions; otherwise the array goes to
    /// CarInfoManager and true is returned.
    /// </summary>
    public bool SetMission(int[] mission)
    {
        if (mission == null)
        {
            return false;
        }

        CarInfoManager.instance.UpdateMission(mission);

        return true;   
    }

    /// <summary>
    /// The bool argument is ignored; this behaves like SetMission(mission).
    /// </summary>
    public bool SetMission(int[] mission, bool purpose)
    {
        return SetMission(mission);
    }

    /// <summary>
    /// Persisted in PlayerPrefs; the default is 0 when the key was never written.
    /// </summary>
    public int isFirstArrow
    {
        get { return PlayerPrefs.GetInt("IsFirstArrow", 0); }
        set { PlayerPrefs.SetInt("IsFirstArrow", value); }
    }

    /// <summary>
    /// This instance property is separate from the static isViewInviteEvent that SetLoginInfo sets.
    /// </summary>
    public bool viewInviteEvent
    {
        get
        {
            if (_arrList.ContainsKey("viewInviteEvent"))
            {
                return (bool)_arrList["viewInviteEvent"];
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (_arrList.ContainsKey("viewInviteEvent"))
            {
                _arrList["viewInviteEvent"] = value;
            }
            else
            {
                _arrList.Add("viewInviteEvent", value);
            }
        }
    }

    public bool newWeek
    {
        get
        {
            if (_arrList.ContainsKey("newWeek"))
            {
                return (bool)_arrList["newWeek"];
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (_arrList.ContainsKey("newWeek"))
            {
                _arrList["newWeek"] = value;
            }
            else
            {
                _arrList.Add("newWeek", value);
            }
        }
    }

    public bool isTakeTrophy
    {
        get
        {
            if (_arrList.ContainsKey("takeTrophy"))
            {
                return (bool)_arrList["takeTrophy"];
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (_arrList.ContainsKey("takeTrophy"))
            {
                _arrList["takeTrophy"] = value;
            }
            else
            {
                _arrList.Add("takeTrophy", value);
            }
        }
    }

    public bool isNewPresent
    {
        get
        {
            if (_arrList.ContainsKey("newPresent"))
            {
                return (bool)_arrList["newPresent"];
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (_arrList.ContainsKey("newPresent"))
            {
                _arrList["newPresent"] = value;
            }
            else
            {
                _arrList.Add("newPresent", value);
            }
        }
    }

    public bool isPurchased
    {
        get
        {
            if (_arrList.ContainsKey("purchased"))
            {
                return (bool)_arrList["purchased"];
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (_arrList.ContainsKey("purchased"))
            {
                _arrList["purchased"] = value;
            }
            else
            {
                _arrList.Add("purchased", value);
            }
        }
    }

    /// <summary>
    /// Stored through the generic helpers, so an unset value reads as null.
    /// </summary>
    public string newWeekFriendRankStarttime
    {
        get 
        {
            return getDataFromDataHash<string>("newWeekFriendRankStart");
        }
        set 
        {
            setDataFromDataHash<string>("newWeekFriendRankStart", value);
        }
    }

    public bool boastReject
    {
        get
        {
            if (_arrList.ContainsKey("boastRejection"))
            {
                return (bool)_arrList["boastRejection"];
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (_arrList.ContainsKey("boastRejection"))
            {
                _arrList["boastRejection"] = value;
            }
            else
            {
                _arrList.Add("boastRejection", value);
            }
        }
    }

    /// <summary>
    /// Stored boxed as long; the getter's cast works because the setter only ever stores long.
    /// </summary>
    public long lobbyInitCount
    {
        get
        {
            if (_arrList.ContainsKey("lobbyInitCount"))
            {
                return (long)_arrList["lobbyInitCount"];
            }
            else
            {
                return 0;
            }
        }
        set
        {
            if (_arrList.ContainsKey("lobbyInitCount"))
            {
                _arrList["lobbyInitCount"] = value;
            }
            else
            {
                _arrList.Add("lobbyInitCount", value);
            }
        }
    }

    public long myCarHouseEnterCount
    {
        get
        {
            if (_arrList.ContainsKey("myCarHouseEnterCount"))
            {
                return (long)_arrList["myCarHouseEnterCount"];
            }
            else
            {
                return 0;
            }
        }
        set
        {
            if (_arrList.ContainsKey("myCarHouseEnterCount"))
            {
                _arrList["myCarHouseEnterCount"] = value;
            }
            else
            {
                _arrList.Add("myCarHouseEnterCount", value);
            }
        }
    }

    public long raceValue
    {
        get
        {
            if (_arrList.ContainsKey("raceValue"))
            {
                return (long)_arrList["raceValue"];
            }
            else
            {
                return 0;
            }
        }
        set
        {
            if (_arrList.ContainsKey("raceValue"))
            {
                _arrList["raceValue"] = value;
            }
            else
            {
                _arrList.Add("raceValue", value);
            }
        }
    }

    /// <summary>
    /// Defaults to 1 when the key has never been written.
    /// </summary>
    public int canCheckPrivacyShowed
    {
        get { return PlayerPrefs.GetInt("canAgreementPrivacy", 1); }
        set { PlayerPrefs.SetInt("canAgreementPrivacy", value); }
    }

    /// <summary>
    /// Returns default(T) for a missing key; the stored value must be of type T, or the cast
    /// throws.
    /// </summary>
    protected T getDataFromDataHash<T>(string keyName)
    {
        if (_arrList.ContainsKey(keyName))
        {
            return (T)_arrList[keyName];
        }
        else
        {
            return default(T);
        }
    }

    /// <summary>
    /// Inserts the key on first write and overwrites it afterwards.
    /// </summary>
    protected void setDataFromDataHash<T>(string keyName, T value)
    {
        if (_arrList.ContainsKey(keyName))
        {
            _arrList[keyName] = value;
        }
        else
        {
            _arrList.Add(keyName, value);
        }
    }


    public int isNewMyCarHouse
    {
        get { return PlayerPrefs.GetInt("isNewMyCarRoom", 0); }
        set { PlayerPrefs.SetInt("isNewMyCarRoom", value); }
    }

    public int isNewInvite
    {
        get { return PlayerPrefs.GetInt("isNewInvite", 0); }
        set { PlayerPrefs.SetInt("isNewInvite", value); }
    }

    /// <summary>
    /// Defaults to 1 when the key has never been written.
    /// </summary>
    public int isSound
    {
        get { return PlayerPrefs.GetInt("isSound", 1); }
        set { PlayerPrefs.SetInt("isSound", value); }
    }

    /// <summary>
    /// Read through from the localization server settings on every access, not cached.
    /// </summary>
    public string networkUrl
    {
        get { return Glocalization.instance.server.httpServerIP; }
    }

    public string networkUrl_ssl
    {
        get { return Glocalization.instance.server.secureHttpServerIP; }
    }

    public string boostUrl
    {
        get { return Glocalization.instance.server.logServerIP; }
    }

    /// <summary>
    /// Sets the layer on go and, recursively and depth first, on every descendant.
    /// </summary>
    public static void SetLayer(GameObject go, string strLayer)
    {
        go.layer = LayerMask.NameToLayer(strLayer);
        Transform trans = go.transform;

        for (int i = 0; i < trans.childCount; ++i)
        {
            CRSystem.SetLayer(trans.GetChild(i).gameObject, strLayer);
        }
    }

    public string testCharName
    {
        get
        {
            return testCharacterName;
        }
        set
        {
            testCharacterName = value;
        }
    }

    /// <summary>
    /// Reloads all five cached section times from PlayerPrefs, stepping the key enum from
    /// FirstSectionBestRapTime. Array length and enum count are both 5, so index 2 reads the
    /// ThirdSectionBestRapTime key; a missing key reads as 0.
    /// </summary>
    public void UpdateSectionBestRapTime()
    {
        CRSystem.eSectionBestRapTimeKey eKeyname = CRSystem.eSectionBestRapTimeKey.FirstSectionBestRapTime;

        for (int i = 0; i < sectionBestRapTime.Length; ++i )
        {
            sectionBestRapTime[i] = PlayerPrefs.GetInt(eKeyname.ToString(), 0);
            eKeyname += 1;
        }
    }

    /// <summary>
    /// key is a zero-based section index; after saving, the whole cache is reloaded.
    /// </summary>
    public void SetSectionBestRapTime( int key, int time)
    {
        PlayerPrefs.SetInt(((CRSystem.eSectionBestRapTimeKey)key).ToString(), time);
        UpdateSectionBestRapTime();
    }


    /// <summary>
    /// Reads the cache only, so it reflects PlayerPrefs as of the last UpdateSectionBestRapTime.
    /// </summary>
    public int GetBestRapTime(  int key )
    {
        return sectionBestRapTime[key];
    }

    /// <summary>
    /// Adds keys 0 to 14 set to false; it runs from the constructor.
    /// </summary>
    public void InitDropAlphabet()
    {
        for (int i = 0; i < GetDropAlphabetCount; ++i )
        {
                GotDropAlphabet.Add( i, false );
        }
    }

    /// <summary>
    /// Resets existing keys only; keys must already exist, which InitDropAlphabet ensures.
    /// </summary>
    public void ResetDropAlphabet()
    {
        for ( int i = 0; i < GetDropAlphabetCount; ++i )
        {
            GotDropAlphabet[i] = false;
        }
    }

    /// <summary>
    /// Incoming values are one-based: value 1 marks key 0 and value 15 marks key 14.
    /// </summary>
    public void SetGatherAlphabet(int[] alphabetType)
    {
        for (int i = 0; i < alphabetType.Length; ++i) 
        {
            GotDropAlphabet[ alphabetType[i] - 1 ] = true;
        }
    }

    private ItemInventory _itemInventory = new ItemInventory();
    public ItemInventory itemInventory
    {
        get { return _itemInventory; }
        set { _itemInventory = value; }
    }

    /// <summary>
    /// Also sets itemcount from the server, which GetEquipItemCount reports while the inventory
    /// list is still empty.
    /// </summary>
    public void UpdateInvenCount(NetRecive.InventoryInfo data)
    {
        if (itemInventory == null) itemInventory = new ItemInventory();
        itemInventory.inventorycount = data.inventorySpaceCnt;
        itemInventory.itemcount = data.equipItemCnt;
    }

    public void UpdateBuyInvenSpace(NetRecive.BuyInventory data)
    {
        if (itemInventory == null) itemInventory = new ItemInventory();
        itemInventory.inventorycount = data.invetorySpaceCnt;
    }

    /// <summary>
    /// Rebuilds the inventory from the server equipment list. An unknown item index logs a warning
    /// and returns at once, so the inventory holds only the entries before it.
    /// </summary>
    public void UpdateServerEquipItem(NetRecive.EquipItemListInfo data)
    {
        if (itemInventory == null) itemInventory = new ItemInventory();
        itemInventory.ClearData();

        for (int i = 0; i < data.equipCount; ++i)
        {
            EquipItem.EquipItemData equipItemData = EquipItem.EquipItemDataBase.instance.GetEquipItemDataByIndex(data.gotequipItemNo(i));
            if (equipItemData == null)
            {
				Debug.LogWarning("failed not found ItemData : " + data.gotequipItemNo(i));
                return;
            }

            //장비클래스는 이벤트마다 새로 생성해준다
            EquipItemDynamicData dynamicdata = new EquipItemDynamicData();
            dynamicdata.Build(equipItemData);
            dynamicdata.itemGrade = EquipItemDefines.StrToEnum.GetItemGrade(data.getGrade(i));

            //서버에서 내려온 데이타 저장
            dynamicdata.SID = data.getEquipItemNokey(i);
            dynamicdata.reinforceLV = data.getReinforceLevel(i);
            dynamicdata.subOptionData.AddSubOption(data.getOptionNo1(i));
            dynamicdata.subOptionData.AddSubOption(data.getOptionNo2(i));
            // Entries loaded here always start not marked as reinforcement material.
            dynamicdata.isReinforceequip = false;

            itemInventory.AddItem(dynamicdata);
        }
    }

    //강화 아이템으로 소비 됐을시 서버에서 내려오는 장비 아이템 정보 업데이트
    public void UpdateServerEquipItemFromIndex(string sid, EquipItemDynamicData data)
    {
        // An unknown SID is added only if its static item data exists; a known SID has its entry
        // replaced.
        if (itemInventory.GetItembyIdx(sid) == null)
        {
            EquipItem.EquipItemData equipItemData = EquipItem.EquipItemDataBase.instance.GetEquipItemDataByIndex(data.staticData.index);
            if (equipItemData == null)
            {
                Debug.LogWarning("failed not found ItemData : " + data.staticData.index);
                return;
            }

            itemInventory.AddItem(data); 
        }
        else
        {
            itemInventory.UpdataItem(data);
        }
    }

    /// <summary>
    /// Rebuilds slot lock states and equipped items from the server. An item index of 0 means an
    /// empty slot, so only the lock state is set for it. Loading.ReleaseObject runs after all slots
    /// are applied.
    /// </summary>
    public void UpdateDriverSlotInfo(NetRecive.SlotInfo data)
    {
        PlayerDataBase.instance.ClearSlot();
        PlayerDataBase.instance.ClearEquipItem();

        for (int i = 0; i < data.slotCount; ++i)
        {
            PlayerDataBase.instance.SetSlotState((EquipSlotDefines.eSlotType)data.slotType(i), data.isOpen(i) ? EquipSlotDefines.eSlotState.UnLock : EquipSlotDefines.eSlotState.Lock);

            EquipItem.EquipItemData equipItemData = null;
            if (data.itemIndex(i) != 0)
            {
                equipItemData = EquipItem.EquipItemDataBase.instance.GetEquipItemDataByIndex(data.itemIndex(i));
            }

            EquipItemDynamicData dynamicdata = new EquipItemDynamicData();
            if (equipItemData != null)
            {
                dynamicdata.Build(equipItemData);
                dynamicdata.SID = data.itemSid(i);
                dynamicdata.reinforceLV = data.reinforceLV(i);
                dynamicdata.itemGrade = EquipItemDefines.StrToEnum.GetItemGrade(data.itemGrade(i));
                // The server-sent name is written to staticData.itemName after Build.
                dynamicdata.staticData.itemName = data.itemName(i);
                dynamicdata.subOptionData.AddSubOption(data.subOption1(i));
                dynamicdata.subOptionData.AddSubOption(data.subOption2(i));
                PlayerDataBase.instance.SetEquipItem(dynamicdata, (EquipSlotDefines.eSlotType)data.slotType(i));
            }
        }

        Loading.ReleaseObject();
    }

    private ItemInfo _itemCount = new ItemInfo();
    /// <summary>
    /// Item counts keyed by eItemCode; a missing code reads as 0.
    /// </summary>
    public class ItemInfo
    {
        private Hashtable list = new Hashtable();

        public ItemInfo()
        {

        }

        public int GetItemCount(eItemCode type)
        {
            if (!list.Contains(type))
            {
                return 0;
            }

            return (int)list[type];
        }

        /// <summary>
        /// ToolBox is clamped to 0 or 1, so a count of 3 is stored as 1; other codes are stored as
        /// given, negative values included.
        /// </summary>
        public void SetItemCount(eItemCode type, int count)
        {
            int setCount = 0;
            if (type == eItemCode.ToolBox)
            {
                setCount = Mathf.Clamp(count, 0, 1);
            }
            else
            {
                setCount = count;
            }

            if (!list.Contains(type))
            {
                list.Add(type, setCount);
            }
            else 
            {
                list[type] = setCount;
            }           
        }

        /// <summary>
        /// True only when the stored count is above zero.
        /// </summary>
        public bool IsHaveItem(eItemCode type)
        {
            if (!list.Contains(type))
            {
                return false;
            }

            return (int)list[type] > 0;
        }

        public void ClearData()
        {
            list.Clear();
        }
    }

    public class ItemUnit
    {
        public bool autoUse;
        public bool used;

        public int itemCode;
        public int itemCount;

        public ItemUnit()
        {

        }
    }

    public System.Collections.Generic.List<ItemUnit> itemList = new System.Collections.Generic.List<ItemUnit>();
    public enum eItemType
    {
        BestOil = 1,
        Nos,
        FrontSensor,
        ToolBox,
        OneShot,
        Emergency,
        Turbo,
        Gold,
        Trophy,
        OilPackage,
        UserItempackage,
        MAX_COUNT_ITEM_TYPE
    }

    public enum eItemCode
    {
        BestOil = 1,
        Nos,
        FrontSensor,
        ToolBox,
        OneShot,
        Emergency,
        Turbo,
        TB_BestOil,
        TB_Nos,
        TB_Magnet,
        TB_DoubleGold,
        TB_Emergency,
        TB_OneShot,
        TB_FrontSensor,
        TB_NosEx,
        TB_OneShotEx,
        TB_EmergencyEx,
        TB_FrontSensorEx,
        MAX_COUNT_ITEM_CODE

    }

    public enum eCostType
    {
        Gold,
        Trophy,
        None
    }

    /// <summary>
    /// Only Gold and Trophy are matched by name; any other string, or a missing match, gives None.
    /// </summary>
    public static eCostType GetCostType(string str)
    {
        for (int i = 0; i < (int)eCostType.None; ++i)
        {
            if (((eCostType)i).ToString() == str)
            {
                return (eCostType)i;
            }
        }
        return eCostType.None;
    }

    public enum eTurningType
    {
        Accel,
        Speed,
        Oil,
        MaxCount
    }

    /// <summary>
    /// One-based position of the tuning type: Accel 1, Speed 2, Oil 3.
    /// </summary>
    public static int GetTurningLowLevel(eTurningType type)
    {
        return ((int)type + 1);
    }

    /// <summary>
    /// Returns MaxCount when the name matches no tuning type.
    /// </summary>
    public static eTurningType GetTurningType(string type)
    {
        for (int i = 0; i < (int)eTurningType.MaxCount; ++i)
        {
            if (((eTurningType)i).ToString() == type)
            {
                return (eTurningType)i;
            }
        }
        return eTurningType.MaxCount;

    }

    public enum eCarClassType
    {
        R = 0,
        S,
        A,
        B,
        C,
        F,
        MAX_COUNT_CLASS,
    }

    /// <summary>
    /// Exact, case-sensitive name match; unmatched strings such as "D" give MAX_COUNT_CLASS.
    /// </summary>
    public static eCarClassType GetCarClassType(string str)
    {
        for (int i = 0; i < (int)eCarClassType.MAX_COUNT_CLASS; ++i)
        {
            if (((eCarClassType)i).ToString() == str)
            {
                return (eCarClassType)i;
            }
        }
        return eCarClassType.MAX_COUNT_CLASS;
    }

    public Dictionary<int, bool> GotDropAlphabet = new Dictionary<int, bool>();

    public int GetDropAlphabetCount = 15;
    
    public bool isShowMessageRookie = true;
    
    
    public bool isShowMessageTuto
    {
        get { return _showMessageTuto; }
        set { _showMessageTuto = value; }
    }


    /// <summary>
    /// Counts down from class C, which is 4: C gives 1, B 2, A 3, S 4, R 5, and F gives 0.
    /// </summary>
    public int GetUserLevelByClass(eCarClassType classType)
    {
        return (int)eCarClassType.C - (int)classType + 1;
    }

    public enum eArrangement
    {
        Sequence,
        Random
    }

    public enum eLobbyGageTutorialState
    {
        None = 0,
        Complete
    }

    public static class Crashlytics
    {
        public static string netCommandSendKey;
        public static string netCommandReciveKey;
    }

    public static class APMManager
    {
        public static int serverSendPercent;
    }

    /// <summary>
    /// Drive, Boss and Total are 0 to 2 and index rankDataList; Max is 3 and None is -1.
    /// </summary>
    public enum eRankType
    {
        None = -1,
        Drive, Boss, Total, Max
    }

    /// <summary>
    /// Five entries, one per eSectionBestRapTimeKey value; both must stay the same size.
    /// </summary>
    public int[] sectionBestRapTime = new int[5];

    public enum eSectionBestRapTimeKey
    {
        FirstSectionBestRapTime = 0,
        SecondSectionBestRapTime,
        ThirdSectionBestRapTime,
        FourthSectionBestRapTime,
        FifthSectionBestRapTime
    }

    /// <summary>
    /// Equipment keyed by SID string. itemcount is kept next to the table, rising and falling with
    /// adds and removes, and it can also be set from server counts.
    /// </summary>
    public class ItemInventory
    {
        public int itemcount = 0;
        private Hashtable list = new Hashtable();
        public int inventorycount = 20;

        public ItemInventory()
        {

        }

        /// <summary>
        /// Returns the live table, so changes the caller makes bypass itemcount.
        /// </summary>
        public Hashtable GetItemList()
        {
            return list;
        }

        public EquipItemDynamicData GetItembyIdx(string sid)
        {
            if (!list.Contains(sid))
            {
                return null;
            }

            return (EquipItemDynamicData)list[sid];
        }

        /// <summary>
        /// Duplicate SIDs are ignored and leave itemcount unchanged.
        /// </summary>
        public void AddItem(EquipItemDynamicData data)
        {
            if (!list.Contains(data.SID))
            {
                list.Add(data.SID, data);
                itemcount++;
            }
        }


        /// <summary>
        /// The SID must be present; a missing one casts to null and the flag assignment throws.
        /// </summary>
        public void SetUsedItem(string sid, bool isMaterialItem)
        {
            EquipItemDynamicData Item = (EquipItemDynamicData)list[sid];
            Item.isReinforceequip = isMaterialItem;
            UpdataItem(Item);
        }

        /// <summary>
        /// Stores under data.SID whether or not it existed, without changing itemcount.
        /// </summary>
        public void UpdataItem(EquipItemDynamicData data)
        {
            list[data.SID] = data;
        }

        /// <summary>
        /// Decrements itemcount only when the SID exists, so removing an unknown SID changes
        /// nothing.
        /// </summary>
        public void RemoveItem(string sid)
        {
            if (list.Contains(sid))
            {
                itemcount--;
                list.Remove(sid);
            }
        }

        /// <summary>
        /// True while there is free room: with capacity 20, 19 items gives true and 20 gives false.
        /// </summary>
        public bool IsEmptyInven()
        {
            if (list.Count >= inventorycount)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// An empty table reports itemcount, which may hold the server-sent count; otherwise it
        /// reports the table's actual size.
        /// </summary>
        public int GetEquipItemCount()
        {
            if (list.Count <= 0)
            {
                return itemcount;
            }
            else
            {
                return list.Count;
            }
        }

        /// <summary>
        /// Resets both the table and itemcount; inventorycount, the capacity, is kept.
        /// </summary>
        public void ClearData()
        {
            list.Clear();
            itemcount = 0;
        }
    }
}
