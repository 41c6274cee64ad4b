/*
 * Lets a returning player pick one of four gifts, three cars or gold, and claims it from the
 * server. Start finds the garage page, fills the car index table and sets the car icons. Each gift
 * callback clears every highlight, lights the chosen one and records it in giftState. OnOK turns
 * the choice into a reward type and car index and starts ResultCoroutineProcess, which resets
 * m_ServerRAResult, launches WaitForDormancyReward and polls the shared flag each frame. Either
 * way the popup then reports Done and destroys itself, first refreshing the garage list when a new
 * car was added.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ComeBackUserEvent : PopupBase
{
    #region public
    # region enum
    /// <summary>
    /// GTR is 0 through gold at 3, with MaxCount 4. The first three values index m_CarIndexArray
    /// and spriteImg, and their names make the icon sprite names.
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
    public LobbyMyCarHouseMainPage	m_MyCarRoom;

    /// <summary>
    /// Needs at least MaxCount (4) entries, since _UIUpdate clears all four and each gift callback
    /// lights one by its enum value.
    /// </summary>
    public UISprite[]				focusArray;
    public UISprite[]               spriteImg;

    public UICheckbox[]				giftButton;
    public UIButton					okButton = null;

    /// <summary>
    /// Not set until a gift is tapped, so it starts as GTR (0), matching the highlight Start turns
    /// on; pressing OK without a tap claims the GTR car.
    /// </summary>
    eGift							giftState;
    private int                     m_CarIndex;
    /// <summary>
    /// Car index for each car gift, filled in Start: GTR maps to 6, hummer to 12, choper to 15.
    /// </summary>
    protected int[]                 m_CarIndexArray = new int[3];

    private ServerRAResult			m_ServerRAResult = new ServerRAResult();
    CRSystem.eDormancyRewardType	m_eRewardType = CRSystem.eDormancyRewardType.MaxCount;

    private class ServerRAResult
    {
        #region member Variable
        protected bool m_Recive;
        protected bool m_Success;
        protected bool m_RewardToHaveCar;
        #endregion

        #region public
        /// <summary>
        /// Must run before each request; a recive flag left over from an earlier claim would end
        /// WaitServerData at once.
        /// </summary>
        public void Clear()
        {
            recive = false;
            success = false;
        }
        #endregion

        #region get / set

        public bool success
        {
            get { return m_Success; }
            set { m_Success = value; }
        }

        public bool recive
        {
            get { return m_Recive; }
            set { m_Recive = value; }
        }
        #endregion
    }
    #endregion

    #region GlobalUI
    private static ComeBackUserEvent ms_Instance = null;
    public static ComeBackUserEvent Create(PopupStd.ResultHandle resultHandle)
    {
        ReleaseObject();

        GameObject Obj = GameObject.Instantiate(Resources.Load("UI/Prefabs/ComeBackUserEventPop")) as GameObject;

        // 부모 설정..
        GameObject parentObj = GameObject.FindGameObjectWithTag("Popup");
        if (parentObj != null)
        {
            Obj.transform.parent = parentObj.transform;
            Obj.transform.localPosition = new Vector3(0f, 0f, -5f);
            Obj.transform.localRotation = Quaternion.identity;
            Obj.transform.localScale = Vector3.one;
        }

        ms_Instance = Obj.GetComponent<ComeBackUserEvent>();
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

    #region override
    private void Start()
    {
        // Finds the garage page by its exact clone name; if it is not in the scene, Find returns
        // null and the next line throws.
        GameObject obj = GameObject.Find("LobbyMyCarHousePage(Clone)");
        m_MyCarRoom = obj.GetComponentInChildren<LobbyMyCarHouseMainPage>();
        
        m_CarIndexArray[0] = 6;
		m_CarIndexArray[1] = 12;
		m_CarIndexArray[2] = 15;

        focusArray[0].alpha = 1.0f;

        // The atlas is fetched once and shared by the three icons; (eGift)i formats as the member
        // name, so i = 1 gives "hummer_A".
        UIAtlas atlas = AssetBundleManager.instance.GetResourceUIAtlas("Atlas_CarIcon", "Atlas_CarIcon");

        for (int i = 0; i < 3; i++)
        {
            spriteImg[i].atlas = atlas;
            spriteImg[i].spriteName = string.Format("{0}_A", (eGift)i);
        }
    }

    #endregion

    #region CallBackEvent
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnGTR()
    {
		_UIUpdate ();
        focusArray[(int)eGift.GTR].alpha = 1.0f;
        giftState = eGift.GTR;
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnHummer()
    {
		_UIUpdate ();
        focusArray[(int)eGift.hummer].alpha = 1.0f;
        giftState = eGift.hummer;
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnChoper()
    {
		_UIUpdate ();
        focusArray[(int)eGift.choper].alpha = 1.0f;
        giftState = eGift.choper;
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnGold()
    {
		_UIUpdate ();
        focusArray[(int)eGift.gold].alpha = 1.0f;
        giftState = eGift.gold;
    }
	
	private void _UIUpdate()
	{
		for ( int i=0; i<(int)eGift.MaxCount; ++i )
		{
			focusArray[i].alpha = 0.0f;	
		}
	}
	
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private void OnOK()
    {
		// Car gifts take their index from the table, e.g. choper (2) gives 15. Gold leaves
		// m_CarIndex as it was and opens its prize popup here, before the server request starts.
		switch (giftState)
		{
		case eGift.GTR:
		case eGift.hummer:
		case eGift.choper:
			m_eRewardType = CRSystem.eDormancyRewardType.Car;
			m_CarIndex = m_CarIndexArray[(int)giftState];
			break;
		case eGift.gold:
			m_eRewardType = CRSystem.eDormancyRewardType.Gold;
            PopUp.Create(PopUp.eStyle.Done, gameObject, "", "", "GetEventPrize");
			break;
		}
        StartCoroutine ( ResultCoroutineProcess() );
    }
	


    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by CallbackHandler.")]
    private IEnumerator ResultCoroutineProcess()
    {
        Loading.Create ( "WaitForDormancyReward" );
		m_ServerRAResult.Clear();
		// Started without yielding: the request runs on its own while the next line waits for the
		// flag it will set.
		StartCoroutine(WaitForDormancyReward (m_eRewardType, m_CarIndex));
        yield return StartCoroutine(WaitServerData());
        Loading.ReleaseObject();
        if (m_ServerRAResult.success)
        {
            #region 성공했으므로 차고에 보상받은 차가 있으면 업데이트 해준다.
            HTTP_DormancyReward dormancyRewardResult = HTTP_Recv.instance.GetRecvData("HTTP_DormancyReward") as HTTP_DormancyReward;
            // 차고에 추가된 case
            if (dormancyRewardResult.carSeq > 0L)
            {
                // Looks up the local record for the claimed car index, merges the server data into
                // it and hands it to the garage page so its list shows the car.
                CarDynamicData carInfoData = CarInfoManager.instance.GetCarDataByIndex(m_CarIndex);
                CarInfoManager.UpdateServerData(dormancyRewardResult, carInfoData);
                m_MyCarRoom.OnUpdateCarDataList(carInfoData);
            }
            #endregion

            Loading.ReleaseObject();
            SendResult(PopupResult.eResultType.Done);
            ReleaseObject();
        }
        else
        {
            // Failure ends the same way as success; the error popup was already opened by
            // OnFailServerDormancyReward.
            Loading.ReleaseObject();
            SendResult(PopupResult.eResultType.Done);
            ReleaseObject();
        }
    }

	/// <summary>
	/// Sends the claim and turns the reply into the flags ResultCoroutineProcess waits on. The
	/// command is destroyed only after its responseResult has been copied to a local, and the
	/// indicator is released before either callback runs.
	/// </summary>
	private IEnumerator WaitForDormancyReward ( CRSystem.eDormancyRewardType _eRewardType, int _CarIndex )
    {
		Loading.Create ( "WaitForDormancyReward" );
		ODDormancyReward command = OANetCommand.MakeInstance<ODDormancyReward>();
		command.Init ( _eRewardType, _CarIndex );
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		ResponseResult result = command.responseResult;
		command.DestroyInstance();
		Loading.ReleaseObject();
		
		if(result.isSuccess)
		{
			OnComplateServerDormancyReward();
		}
		else
		{
			OnFailServerDormancyReward(result.errorCode);
		}
    }
	private void OnComplateServerDormancyReward()
	{
		m_ServerRAResult.recive	= true;
		m_ServerRAResult.success = true;
	}
	private void OnFailServerDormancyReward(string errorCode)
	{
		// recive is set on failure too; otherwise WaitServerData would never end.
		m_ServerRAResult.recive	= true;
		m_ServerRAResult.success = false;
        PopUp popup = PopUp.Create(PopUp.eStyle.Done, gameObject, "", "", errorCode);
        popup.SetLabelSize(24.0f, 24.0f);
    }
	
	/// <summary>
	/// Yields one frame before each check, so at least one frame passes even when the flag is
	/// already set, and it loops until recive becomes true.
	/// </summary>
	private IEnumerator WaitServerData()
	{
		for(;;)
		{
			yield return null;
			if(m_ServerRAResult.recive) break;
		}
	}
	#endregion
	#endregion
}
