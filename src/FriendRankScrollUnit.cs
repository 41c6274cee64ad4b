/*
 * Each instance is one row of a friend ranking list. Set binds a CRSystem.RankData entry, and
 * UpdateUIAll then draws the car icon, nickname, score, grade, rank, class mark and gift buttons,
 * and starts loading the profile picture. The bound rankData is shared state: the isMe, canPresent
 * and boastReject properties read and write it directly, so Set must run before any property or
 * update is used. Button handlers open popups that get this object and a method name such as
 * SendGiftOk or CanNotGiftOk. Those methods start server coroutines which, on success, change
 * rankData and redraw only the two gift buttons through UpdateFunctionUI.
 */
using UnityEngine;
using System.Collections;

public class FriendRankScrollUnit : MonoBehaviour
{
    public UISprite   grandPrixRank = null;
    public UISprite   grandPrixPercent = null;
    public UISlicedSprite background_Sprite = null;
    public UISprite   carIcon_Sprite = null;
    public UISprite tireGift_Sprite = null;
    public UISprite classMark_Sprite = null;

    public UIButton tireGiftButton = null;
    public UIButton sendTrophyButton = null;

    /// <summary>
    /// Only read and written through the index property; nothing in this class uses it.
    /// </summary>
    private int _index = 0;
    /// <summary>
    /// Null until Set is called; every Update method and most handlers dereference it.
    /// </summary>
    public CRSystem.RankData rankData = null;
    /// <summary>
    /// Copied from the rank data in Set and later used by SendGiftOk as the account that receives
    /// the tire.
    /// </summary>
    private long    _accountSeq = 0;
    private int     _rankNum = 0;
    private string  _userName;

    public int index
    {
        get { return _index; }
        set { _index = value; }
    }

    /// <summary>
    /// Reads and writes the bound rankData, so this throws if Set has not run yet.
    /// </summary>
    public bool isMe
    {
        get { return rankData.isMe; }
        set { rankData.isMe = value; }
    }

    public bool canPresent
    {
        get { return rankData.canPresent; }
        set { rankData.canPresent = value; }
    }

    public bool boastReject
    {
        get { return rankData.boastReject; }
        set { rankData.boastReject = value; }
    }

    public UITexture userPicture = null;

    public UILabel nameLabel = null;
    public UILabel noScoreLebel = null;

    public SortNumericSprite scoreSprite = null;
    public SortNumericSprite rankSprite = null;

    /// <summary>
    /// The texture's original material, captured in Awake so Set and OnDestroy can put it back
    /// after a downloaded picture replaced it.
    /// </summary>
    private Material defMaterial = null;

    public GameObject m_AlphaControlGroup = null;
    protected UIWidget[] m_AlphaControlWidgetGroup = null;
    /// <summary>
    /// Computed once in Awake from the content switches; later switch changes are not picked up by
    /// an existing row.
    /// </summary>
    protected bool m_EnableTireContents = true;
    protected bool m_EnablePresentContents = true;

    protected bool m_IsInitUpdateUI = false;

    public bool isInitUpdateUI
    {
        get { return m_IsInitUpdateUI; } set { m_IsInitUpdateUI = value; }
    }

    void Awake()
    {
        // This must run before any downloaded picture is assigned, otherwise the default material
        // would be lost.
        defMaterial = userPicture.material;


        m_EnableTireContents = ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.SendTire);

        m_EnablePresentContents = ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.SendPresent);
        // The present button needs both switches on; with SendPresent on and RequestPresent off
        // the result is false and the button stays hidden.
        m_EnablePresentContents &= ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.RequestPresent);
    }

    /// <summary>
    /// Refreshes only the two action buttons; gift and receive-setting changes call this instead of
    /// UpdateUIAll, so the rest of the row is not redrawn.
    /// </summary>
    protected void UpdateFunctionUI()
    {
        UpdatePresentUI();
        UpdateTireUI();
    }
    
    public void UpdateUIAll()
    {
        UpdateCarIConUI();
        SetIconFrameColor();
        UpdateNickNameUI();
        UpdateScoreUI();
        UpdateGradeUI();
        UpdateRankingUI();
        UpdateFunctionUI();
        // The picture loads asynchronously and is applied after everything else has been drawn;
        // until then the default material shows.
        StartCoroutine(SetUserPicture(rankData));
    }

    protected void SetIconFrameColor()
    {
    }

    protected void UpdateCarIConUI()
    {
        // Any one of three cases falls back to the placeholder icon: the car index is unknown to
        // CarInfoManager, carNo is -1, or the player has no score.
        bool isDefCar = false;

        CarDynamicData carData = CarInfoManager.instance.GetCarDataByIndex(rankData.carNo);
        if (carData == null) { isDefCar = true; };
        if (rankData.carNo == -1) { isDefCar = true; }
        if (rankData.score == 0) { isDefCar = true; }

        if (isDefCar)
        {
            // The placeholder sprite lives in the generic car icon atlas, so that atlas is set
            // before the sprite name.
            SetAtlasCarIcon("Atlas_CarIcon");
            carIcon_Sprite.spriteName = "question_car";
            return;
        }

        // The sprite name is the car name, an underscore and the car class, for example a car
        // named Alpha with class 2 gives "Alpha_2".
        System.Text.StringBuilder iconStr = new System.Text.StringBuilder();
        iconStr.Append(carData.carName);
        iconStr.Append("_");
        iconStr.Append(rankData.carClass.ToString());

        // The atlas is swapped first so the sprite name is looked up in the car's own atlas.
        SetAtlasCarIcon(carData.carIconAtlasName);
        carIcon_Sprite.spriteName = iconStr.ToString();
    }

    private void SetAtlasCarIcon(string atlasName)
    {
        carIcon_Sprite.atlas = AssetBundleManager.instance.GetResourceUIAtlas(atlasName, atlasName);
    }

    protected void UpdatePresentUI()
    {
        // The trophy button shows only on other players' real rows and only when both present
        // switches were on at Awake.
        if (isMe == false && rankData.isDummy == false && m_EnablePresentContents == true)
        {
            NGUITools.SetActive(sendTrophyButton.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(sendTrophyButton.gameObject, false);
        }
    }

    // tire
    protected void UpdateTireUI()
    {
        // With tire gifting switched off the button is hidden and the sprite and enabled state are
        // left untouched.
        if (m_EnableTireContents == false)
        {
            NGUITools.SetActive(tireGiftButton.gameObject, false);
            return;
        }
        
        // On the player's own row the button always stays clickable, because it toggles the
        // receive setting through OnCanPresent; the sprite shows whether receiving is on and not
        // message-blocked.
        if (isMe == true)
        {
			tireGiftButton.isEnabled = true;
            if (rankData.canPresent == true && !rankData.messagageBlock)
            {
                tireGift_Sprite.spriteName = "BTTire6";
            }
            else
            {
                tireGift_Sprite.spriteName = "BTTire2";
            }
        }
        else if (rankData.canPresent == true && !rankData.messagageBlock)
        {
            // Another player who accepts tires gets a disabled button once a tire was already sent
            // to them.
            if (rankData.sentPresent == true)
            {
                tireGift_Sprite.spriteName = "BTTire1";
				tireGiftButton.isEnabled = false;
            }
            else
            {
                tireGift_Sprite.spriteName = "BTTire0";
				tireGiftButton.isEnabled = true;
            }
        }
        else
        {
            // Players who refuse tires or are message-blocked get the same disabled button.
            tireGift_Sprite.spriteName = "BTTire2";
			tireGiftButton.isEnabled = false;
        }

    }

    protected void UpdateGradeUI()
    {
        // Both grade sprites are optional; if either is missing the grade is not drawn at all.
        if (grandPrixRank != null && grandPrixPercent != null)
        {
            // Only the codes "000" to "003" are handled; "000" hides both sprites and any other
            // code leaves them as they were last drawn.
            if (rankData.grade == "000")
            {
                NGUITools.SetActive(grandPrixRank.gameObject, false);
                NGUITools.SetActive(grandPrixPercent.gameObject, false);
            }
            else if (rankData.grade == "001")
            {
                NGUITools.SetActive(grandPrixRank.gameObject, true);
                NGUITools.SetActive(grandPrixPercent.gameObject, true);
                grandPrixRank.spriteName = "PTgrandprix0";
                grandPrixPercent.spriteName = "PTgrandprix00";
            }
            else if (rankData.grade == "002")
            {
                NGUITools.SetActive(grandPrixRank.gameObject, true);
                NGUITools.SetActive(grandPrixPercent.gameObject, true);
                grandPrixRank.spriteName = "PTgrandprix1";
                grandPrixPercent.spriteName = "PTgrandprix11";
            }
            else if (rankData.grade == "003")
            {
                NGUITools.SetActive(grandPrixRank.gameObject, true);
                NGUITools.SetActive(grandPrixPercent.gameObject, true);
                grandPrixRank.spriteName = "PTgrandprix2";
                grandPrixPercent.spriteName = "PTgrandprix22";
            }
        }
    }

    protected void UpdateRankingUI()
    {
        rankSprite.SetNumericSprite(rankData.rank);

        // The class mark is hidden for Unknown; its sprite name is built from the enum name, so
        // each class needs a matching sprite.
        classMark_Sprite.enabled = rankData.eGlobalRankClass != GlobalRankingDefine.eClassType.Unknown ? true : false;
        string spriteName = "GlobalRanking_Grade_" + rankData.eGlobalRankClass.ToString();
        classMark_Sprite.spriteName = spriteName;
        classMark_Sprite.MakePixelPerfect();

        // This runs after MakePixelPerfect and replaces the size it set with a fixed 100 by 80.
        classMark_Sprite.transform.localScale = new Vector3(100f, 80f, 1f);
    }
    protected void UpdateScoreUI()
    {
        // A score of 0 shows a text label instead of the number; dormant players get the
        // "SleepCar" text and others "ReadyForDrive".
        if (rankData.score == 0)
        {
            noScoreLebel.enabled = true;

            if(rankData.isDormancy == true)
            {
                noScoreLebel.text = Localization.instance.Get("SleepCar");
            }
            else
            {
                noScoreLebel.text = Localization.instance.Get("ReadyForDrive");
            }

            NGUITools.SetActive(scoreSprite.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(scoreSprite.gameObject, true);
            scoreSprite.SetNumericSprite(rankData.score);
            noScoreLebel.enabled = false;
        }
    }
    protected void UpdateNickNameUI()
    {
        nameLabel.text = rankData.nickname.ToString();
    }

    /// <summary>
    /// Rebinding the same object returns early, so the picture is not reset. Otherwise it clears
    /// any downloaded picture back to the default material. Set does not redraw the row; the caller
    /// has to call UpdateUIAll afterwards.
    /// </summary>
    public void Set(CRSystem.RankData data)
    {
        if (rankData == data)
        {
            return;
        }
        rankData = data;
        _accountSeq = data.accountSeq;
        
        userPicture.enabled = true;
        NNUtil.ReleasePicture(userPicture, defMaterial);
        userPicture.material = defMaterial;

        if (isMe == true)
        {
            // The own row takes its receive setting from PlayerDataBase, which
            // GiftAbleCompleteServer keeps in step after each toggle.
            canPresent = PlayerDataBase.instance.canPresent;
        }
    }

    IEnumerator SetUserPicture(CRSystem.RankData data)
    {
        // The loop body runs at most once; the breaks let an empty URL leave the default picture
        // in place.
        while (true)
        {
            if (string.IsNullOrEmpty(data.imageUrl) == true)
                break;
            
            WWW www = new WWW(data.imageUrl);
            yield return www;

            // If the row was rebound to other data during the download, the texture is dropped so
            // a stale picture never lands on a reused row.
            if (www.error == null && rankData == data)
            {
                // A new material is created for each download, and the previous picture is
                // released before the new one is assigned.
                Material mat = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)"));
                mat.mainTexture = www.texture;
                NNUtil.ReleasePicture(userPicture, defMaterial);
                userPicture.material = mat;
            }
            // The request is disposed whether the download worked or not.
            www.Dispose();
            break;
        }
    }

    void OnDestroy()
    {
        if (userPicture != null)
            NNUtil.ReleasePicture(userPicture, defMaterial);
    }

    /// <summary>
    /// The trophy popup is parented under the scene object named LobbyMain and placed in front at z
    /// -245. rankData is assigned before Init because Init reads it to decide whether the request
    /// button is enabled.
    /// </summary>
    void OnGiveTrophyGift()
    {
        GameObject obj = (GameObject)Instantiate(
            Resources.Load("UI/Prefabs/SendOrPleaseTrophy"));
        obj.transform.parent = GameObject.Find("LobbyMain").transform;
        obj.transform.localPosition = new Vector3(0.0f, 0.0f, -245.0f);
        obj.transform.localScale = new Vector3(1.0f, 1.0f, 1f);
        obj.GetComponent<SendOrPleaseTrophy>().rankData = rankData;
        obj.GetComponent<SendOrPleaseTrophy>().Init();
    }

    void OnCanPresent()
    {
        // For a message-blocked player only an information popup appears, whatever their other
        // flags are.
        if(rankData.messagageBlock)
        {
            PopUp.Create(PopUp.eStyle.Done, gameObject, "", "", "KakaoMessageBlock");
        }
        else
        {
            // On the own row a yes/no popup confirms toggling the receive setting; its text
            // depends on whether receiving is currently on, and the Yes callback is CanNotGiftOk.
            if (isMe == true)
            {
                if (rankData.canPresent == true)
                {
                    PopUp.Create(PopUp.eStyle.YesNo, gameObject, "CanNotGiftOk", string.Empty, "Refusal");
                }
                else
                {
                    PopUp.Create(PopUp.eStyle.YesNo, gameObject, "CanNotGiftOk", string.Empty, "RecvTire");
                }
            }
            else if( rankData.canPresent == true )
            {
                // A confirmation appears only if no tire was sent yet; otherwise the tap does
                // nothing.
                if(rankData.sentPresent == false)
                {
                    PopUp.Create(PopUp.eStyle.YesNo, gameObject, "SendGiftOk", string.Empty, "SendTire", rankData.nickname);
                }
            }
        }
    }

    void SendGiftOk()
    {
        // Uses the account sequence captured in Set, not a fresh read from rankData.
        StartCoroutine(RequestSendTire(_accountSeq, rankData.isDormancy));
    }


    /// <summary>
    /// Shows a loading overlay, dispatches the send command and waits for it. On failure it shows
    /// the server error code and stops; on success it runs the completion steps.
    /// </summary>
    private IEnumerator RequestSendTire(long accountSeq, bool isDormancy)
    {
        Loading.Create("RequestSendTire");

        ODSendTireCommand command = OANetCommand.MakeInstance<ODSendTireCommand>();
        command.Init(accountSeq, isDormancy);

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        // The result is read before DestroyInstance, since it belongs to the command being
        // released.
        ResponseResult result = command.responseResult;
        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess == false)
        {
            PopUp.Create(PopUp.eStyle.Done, null, "", "",  result.errorCode);
            yield break;
        }

        yield return StartCoroutine(SendTireCompleteServer());
    }

    private IEnumerator SendTireCompleteServer()
    {
        // Applies the server response stored under "HTTP_SendGiftTire" to the player data before
        // any popup appears.
        HTTP_SendGiftTire sendTire = (HTTP_SendGiftTire)HTTP_Recv.instance.GetRecvData("HTTP_SendGiftTire");
        PlayerDataBase.instance.ApplySendGiftTire(sendTire);
        
        ResponseSyncReciver popupReciver = ResponseSyncReciver.MakeInstance();
        PopUp.CreateByHandle(PopUp.eStyle.Done, popupReciver.responseHandle, "AlretTireSendOK", string.Empty, "SentTire", rankData.nickname);
        yield return StartCoroutine(popupReciver.WaitForRecive());
        popupReciver.DestroyInstance();

        // Event rewards are shown after the user closes the send confirmation and before the
        // social message goes out.
        yield return StartCoroutine(TireSendEventRewardProcess(sendTire));

        string msg;
        // Dormant recipients get a message from a separate pool; either way a random message code
        // is localized.
        if (rankData.isDormancy == false)
        {
            string MsgCode = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.GiftTire);
            msg = Localization.instance.Get(MsgCode);
        }
        else
        {
            string MsgCode = ServerNotifyMsgDataBase.instance.GetRandomMessage(ServerNotifyMsgData.eMsgType.GiftTireToDormancyUser);
            msg = Localization.instance.Get(MsgCode);
        }        

        // Placeholder {0} in the message is filled with the sender's own nickname.
        string sendMsg = string.Format(msg, SocialPlatformDataBase.instance.userData.nickName);

        SocialPlatformData.SocialPlatformFriendData friendData = SocialPlatformDataBase.instance.friendDataList.GetAppFriendData(rankData.userId);
        SocialPlatformData.SendMessageData requestData = SocialPlatformFactory.instance.CreateSendMessageData(sendMsg, friendData, SocialPlatformDefines.eSendMessageType.Gift);

        ResponseSyncReciver socialSendMsgReciver = ResponseSyncReciver.MakeInstance();
        SocialPlatform.instance.SendMessage(socialSendMsgReciver.responseHandle, requestData);
        yield return StartCoroutine(socialSendMsgReciver.WaitForRecive());
        ResponseResult socialSendResult = socialSendMsgReciver.result;
        socialSendMsgReciver.DestroyInstance();

        // sentPresent is set only after the message step returns; UpdateFunctionUI then disables
        // the tire button for this row.
        rankData.sentPresent = true;
        UpdateFunctionUI();

        Generic_HTTP_Log.ReceiveTire(rankData.userId);
    }

    /// <summary>
    /// 선물 보내기 이벤트로 인해 받은 보상 처리
    /// </summary>
    private IEnumerator TireSendEventRewardProcess(HTTP_SendGiftTire serverData)
    {
        // A car reward takes precedence: when it applies, the gold check below is never reached,
        // so at most one reward popup shows.
        if (serverData.IsRewardCar() == true)
        {
            CarDynamicData carDynamicData = CarInfoManager.instance.GetCarDataByIndex(EventDataBase.instance.tireGiftDataBase.eventCarID);
            // An unknown event car index logs a warning and skips the popup and the reward log.
            if(carDynamicData == null)
            {
                Debug.LogWarning("Fail invalid TireEventCar ID");
                yield break;
            }
            // The car data is updated from the server response before the reward popup is shown.
            CarInfoManager.UpdateServerData(serverData, carDynamicData);

            ResponseSyncReciver popupReciver = ResponseSyncReciver.MakeInstance();
            PopUp.CreateByHandle(PopUp.eStyle.Done, popupReciver.responseHandle, string.Empty, string.Empty, "DormancyUserEvent_RewardCar");
            yield return StartCoroutine(popupReciver.WaitForRecive());
            popupReciver.DestroyInstance();

            Generic_HTTP_Log.EventSendTireReward("003", carDynamicData.index, 0, serverData.dormancyScore);
            yield break;
        }

        // Gold is announced only for a positive amount; zero shows nothing.
        if(serverData.dormancyGoldAmt > 0)
        {
            ResponseSyncReciver popupReciver = ResponseSyncReciver.MakeInstance();
            PopUp.CreateByHandle(PopUp.eStyle.Done, popupReciver.responseHandle, string.Empty, string.Empty, "DormancyUserEvent_RewardGold");
            yield return StartCoroutine(popupReciver.WaitForRecive());
            popupReciver.DestroyInstance();

            Generic_HTTP_Log.EventSendTireReward("003", -1, (int)serverData.dormancyGoldAmt, serverData.dormancyScore);
            yield break;
        }
    }

    private void SendGiftFailServer()
    {
        if (Glocalization.instance.spec.isDebugLog == true)
        {
            Debug.Log("SendGiftFailServer");
        }
        Loading.ReleaseObject();
    }

    private void GiftListCompleteServer()
    {
        Loading.ReleaseObject();
    }

    private void CanNotGiftOk()
    {
        // Requests the opposite of the current setting, for example canPresent true sends false.
        StartCoroutine(RequestSetAbleReciveTire(rankData.canPresent ? false : true));
    }
   
    /// <summary>
    /// Follows the same overlay, dispatch and error popup sequence as RequestSendTire and calls
    /// GiftAbleCompleteServer only on success.
    /// </summary>
    private IEnumerator RequestSetAbleReciveTire(bool isAble)
    {
        Loading.Create("RequestSetAbleReciveTire");

        ODSetAbleReciveTireCommand command = OANetCommand.MakeInstance<ODSetAbleReciveTireCommand>();
        command.Init(isAble);

        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;
        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess == false)
        {
            PopUp.Create(PopUp.eStyle.Done, null, "", "",  result.errorCode);
            yield break;
        }

        GiftAbleCompleteServer();
    }

    private void GiftAbleCompleteServer()
    {
        if (Glocalization.instance.spec.isDebugLog == true)
        {
            Debug.Log("RankUnit::GiftAblecomplete");
        }
        Loading.ReleaseObject();

        if (isMe == true)
        {
            // The flag is flipped locally rather than read back from the server. It is copied into
            // PlayerDataBase so a later Set of the own row starts from the new value.
            rankData.canPresent = !rankData.canPresent;
            PlayerDataBase.instance.canPresent = rankData.canPresent;
            UpdateFunctionUI();
            Generic_HTTP_Log.PresentReceive(rankData.canPresent);
        }
    }

    private void GiftAbleFailServer()
    {
        if (Glocalization.instance.spec.isDebugLog == true)
        {
            Debug.Log("[GiftAbleFailServer]");
        }
        Loading.ReleaseObject();
    }
}
