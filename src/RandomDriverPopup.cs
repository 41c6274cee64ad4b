/*
 * A popup that buys a random driver as soon as it opens. Create instantiates the prefab, stores
 * the calling DriverUnit and starts InitCoroutine, which sends the BuyRandomDriver query. A failed
 * query reports Cancel and destroys the popup. On success it logs the spend, stores the drawn
 * driver as owned but not attached, updates gold and hands the reply to UIRandomDriver. OnExit
 * later reports Done, which DriverUnit turns into equipping the driver.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomDriverPopup : PopupBase
{
    public static DriverUnit m_driverunit; 

    public UIRandomDriver m_MainUI;

    public DriverUnit m_driverUnit;

    public static RandomDriverPopup ms_Instance = null;

    public static RandomDriverPopup Create(PopupStd.ResultHandle resultHandle, DriverUnit driverUnit)
    {
        GameObject cloned_prefab = Instantiate(Resources.Load("UI/Prefabs/RandomDriverPopup")) as GameObject;

        GameObject gameObjectPopup = GameObject.FindGameObjectWithTag("Popup");

        if (gameObjectPopup != null)
        {
            cloned_prefab.transform.parent = gameObjectPopup.transform;
            cloned_prefab.transform.localPosition = new Vector3(0.0f, 0.0f, -150.0f);
            cloned_prefab.transform.localRotation = Quaternion.identity;
            cloned_prefab.transform.localScale = Vector3.one;
        }

        ms_Instance = cloned_prefab.GetComponent<RandomDriverPopup>();
        ms_Instance.m_ResultHandle = resultHandle;
        ms_Instance.m_driverUnit = driverUnit;
        ms_Instance.Init();

        return ms_Instance;
    }

    void Init()
    {
        StartCoroutine(InitCoroutine(false));
    }

    /// <summary>
    /// The isRetry flag goes to both the query build and the purchase log. The loop body runs once,
    /// and the overlay is released before the result is checked.
    /// </summary>
    public IEnumerator InitCoroutine(bool isRetry)
    {
        while (true)
        {
            Loading.Create("BuyRandomDriver");

            NetQuery.BuyRandomDriver query = new NetQuery.BuyRandomDriver();
            query.Build(isRetry);

            NetDispatcherResult dispatcherResult = new NetDispatcherResult();

            yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, true));

            Loading.ReleaseObject();

            if (dispatcherResult.isSuccess == false)
            {
                SendResult(PopupResult.eResultType.Cancel);

                ReleaseObject();

                break;
            }

            NetRecive.BuyRandomDriver packet = dispatcherResult.GetReciveData<NetRecive.BuyRandomDriver>();

            _SendLog(packet, isRetry);

            _UIUpdate(packet);

            break;
        }
    }

	protected void _UIUpdate(NetRecive.BuyRandomDriver packet)
    {
        long driverServerIndex = packet.characterNo;
        DriverData driverData = DriverDataBase.inst.GetDriverDataFromServerIndex(driverServerIndex);

        // An unknown server index returns early, leaving the random-driver data, gold and main UI
        // untouched.
        if (driverData == null)
        {
            Debug.DebugBreak();
            return;
        }

        DriverDataBase.inst.randomDriverdata.Init(driverData, false);

        // The server sends the gold left after the purchase, and the gold field is set to it; the log
        // is sent before this line so its gold difference uses the old value.
        PlayerDataBase.instance.goldAmount = packet.remainGoldAmt;

        m_MainUI.m_driverPop = this;

        // Passes the DriverUnit stored by Create, read through the static instance.
        m_MainUI.Init(ms_Instance.m_driverUnit,packet);
    }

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

    /// <summary>
    /// Logs the gold spent as current gold minus the reply's remaining gold: 5000 held and 3000
    /// remaining logs 2000. This is why it runs before _UIUpdate.
    /// </summary>
    void _SendLog(NetRecive.BuyRandomDriver packet, bool _retry)
    {
        Generic_HTTP_Log.Chance(
        packet.characterNo,
        0,
        PlayerDataBase.instance.goldAmount - packet.remainGoldAmt,
        packet.remainGoldAmt,
        _retry,
        1);
    }
}
