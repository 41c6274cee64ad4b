/*
 * A popup that buys one driver, looked up by client index 11, for a fixed 400 trophies. Create
 * instantiates the prefab under the Popup-tagged object, stores it in the static ms_Instance and
 * resolves the driver's server index. The buy button checks trophies and asks for confirmation.
 * Confirming sends the buy command for a driver not yet owned; success applies the response,
 * selects the driver and shows a done popup whose OK calls OnExit. OnExit reports Done through the
 * result handle and destroys the popup.
 */
using UnityEngine;
using System.Collections;

public class HiddenCharacterPop : PopupBase
{
    public long m_DriverPrice;

    private long m_HiddenCharacterServerIndex;

    /// <summary>
    /// One static slot: Create overwrites it, and ReleaseObject destroys whatever it refers to and
    /// clears it.
    /// </summary>
    public static HiddenCharacterPop ms_Instance = null;

    /// <summary>
    /// When no Popup-tagged object exists, the clone stays at the scene root with the prefab's own
    /// transform.
    /// </summary>
    public static HiddenCharacterPop Create(PopupStd.ResultHandle resultHandle)
    {
        GameObject cloned_prefab = Instantiate(Resources.Load("UI/Prefabs/HiddenCharacterPopup")) as GameObject;

        GameObject gameObjectPopup = GameObject.FindGameObjectWithTag("Popup");

        if (gameObjectPopup != null)
        {
            cloned_prefab.transform.parent = gameObjectPopup.transform;
            cloned_prefab.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
            cloned_prefab.transform.localRotation = Quaternion.identity;
            cloned_prefab.transform.localScale = Vector3.one;
        }

        ms_Instance = cloned_prefab.GetComponent<HiddenCharacterPop>();
        ms_Instance.m_ResultHandle = resultHandle;
        ms_Instance.Init();

        return ms_Instance;
    }

    void Init()
    {
        // Fixed price of 400 trophies, compared against PlayerDataBase.instance.trophyCount.
        m_DriverPrice = 400;

        // Resolved once per popup; the buy command and every later lookup use this server index.
        m_HiddenCharacterServerIndex = DriverDataBase.inst.GetDriverDataFromClientIndex(11).serverIndex;

        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("m_HiddenCharacterServerIndex : " + m_HiddenCharacterServerIndex);
        }
    }

    /// <summary>
    /// With too few trophies it offers the trophy shop through OnBuyTrophy instead of the
    /// confirmation.
    /// </summary>
    void OnBuyCharacter()
    {
        if (!CheckTrophy(m_DriverPrice))
        {
            PopUp.Create(PopUp.eStyle.OkCancel, gameObject, "OnBuyTrophy", string.Empty, "ShortTrophy");

            return;
        }

        BuyCharacter();
    }

    void BuyCharacter()
    {
        PopUp.Create(
            PopUp.eStyle.OkCancel,
            gameObject,
            "BuyCharacterOk",
            string.Empty,
            "BuyHiddenCharacterConfirm");
    }

    void BuyCharacterOk()
    {
        DriverData driverData = 
                    DriverDataBase.inst.GetDriverDataFromServerIndex(m_HiddenCharacterServerIndex);

        CRSystem.Driver driverInfoData = CRSystem.instance.driverList[m_HiddenCharacterServerIndex];
        
		// A driver already owned sends nothing.
		if (!driverInfoData.haveDriver)
        {
            StartCoroutine(WaitForBuyCharacter((int)m_HiddenCharacterServerIndex));
        }
        else
        {
            return;
        }
    }

    IEnumerator WaitForBuyCharacter(int _characterIndex)
    {
        Loading.Create("WaitForBuyCharacter");

        //트로피 차감 요청해야하는 패킷 부분
        ODBuyCharacterCommand command = OANetCommand.MakeInstance<ODBuyCharacterCommand>();
        command.Init(_characterIndex);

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

    /// <summary>
    /// Runs synchronously and its loop body runs once. The trophies used are computed before
    /// trophyCount is overwritten, as in DriverUnit's purchase path.
    /// </summary>
    void BuyDriverCompleteServer()
    {
        if (Glocalization.instance.spec.isDebugLog)
        {
            Debug.Log("[HiddenCharacterPop::BuyHiddenDriverCompelteServer]");
        }

        while (true)
        {
            HTTP_BuyCharacter recvData =
                (HTTP_BuyCharacter)HTTP_Recv.instance.GetRecvData("HTTP_BuyCharacter");

            bool isCollectAllMission =
                    CRSystem.instance.SetMission(recvData.missions, false);

            DriverData driverData =
                    DriverDataBase.inst.GetDriverDataFromServerIndex(m_HiddenCharacterServerIndex);

            int selectedDriverType = driverData.clientIndex;

            int buyDriverIndex = (int)m_HiddenCharacterServerIndex;

            CRSystem.instance.SelectDriver(m_HiddenCharacterServerIndex);

            long useTrophy = PlayerDataBase.instance.trophyCount - recvData.remainTrophyCnt;

            Generic_HTTP_Log.DriverBuy(buyDriverIndex, useTrophy, recvData.remainTrophyCnt);

            PlayerDataBase.instance.trophyCount = recvData.remainTrophyCnt;

            PopUp.Create(
                    PopUp.eStyle.Done,
                    this.gameObject,
                    "OnExit",
                    string.Empty,
                    "BuyHiddenCharacter");

            break;
        }
    }

    void OnBuyTrophy()
    {
        Vector3 pos = new Vector3(0f, 0f, -80f);
        ShopTrophy.Create(pos, HTTP.instance.accountSeq);
    }

    /// <summary>
    /// Equal amounts pass: 400 trophies against a cost of 400 returns true.
    /// </summary>
    bool CheckTrophy(long cost)
    {
        if (PlayerDataBase.instance.trophyCount < cost)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Safe to call with no popup open; otherwise it destroys the popup at once and clears the
    /// slot.
    /// </summary>
    public static void ReleaseObject()
    {
        if (ms_Instance == null) return;

        DestroyImmediate(ms_Instance.gameObject);
        ms_Instance = null;
    }

    public void OnExit()
    {
        SendResult(PopupResult.eResultType.Done);

		ReleaseObject();
    }

}
