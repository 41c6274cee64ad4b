/*
 * Shows the in-game grand prix registration panel and registers the score just achieved. Init
 * hides the panel and shows it only when the grand prix content is enabled and received grand prix
 * info exists. The button handler checks the event, the recent car and the score, then opens
 * popups. These popups receive this object and handler names such as GrandPrixRegistOk and
 * BuyTrophyOk, which match methods here. Registration runs as a coroutine command; success updates
 * the trophy count, opens a score web view, may show a first-of-day reward popup and requests
 * fresh info, whose handler refreshes the rate view.
 */
using UnityEngine;
using System.Collections;

public class GrandPrixAdd : MonoBehaviour
{
    public UILabel titleLabel;
    public UIButton grandPrixAddButton;

    /// <summary>
    /// Set by GrandPrixRegistOk when CheckAddDate reports no earlier join today, and read after a
    /// successful registration to decide whether the reward popup appears.
    /// </summary>
    bool isFirst = false;

    void Start()
    {
        titleLabel.text = Localization.instance.Get("GrandPrixTItle_Ingame");

        Init();
    }

    void Init()
    {
        // Hidden by default, so the panel shows only when grand prix content is enabled and its
        // info has come.
        NGUITools.SetActive(this.gameObject, false);

        // Returning here leaves the panel hidden, so a disabled grand prix never shows it,
        // whatever info was received.
        if (!ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.GrandPrix))
        {
            return;
        }

        HTTP_GrandPrixInfo info = (HTTP_GrandPrixInfo)HTTP_Recv.instance.GetRecvData("HTTP_GrandPrixInfo");
        // Info is read from already received data, not requested here; without a prior info
        // response the panel stays hidden.
        if (info != null)
        {
            NGUITools.SetActive(this.gameObject, true);
        }
    }

    void OnGrandPrixAdd()
    {
        // While the grand prix event is inactive the button does nothing, since every check below
        // is skipped.
        if (EventDataBase.instance.grandPrixDataBase.isEventActive == false)
            return;
        
		HTTP_GrandPrixInfo info = (HTTP_GrandPrixInfo)HTTP_Recv.instance.GetRecvData("HTTP_GrandPrixInfo");

        CarDynamicData carData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.recentCarName);
        // Registration is limited to one car name checked against the most recently used car; any
        // other car gets a notice popup and stops here before the score is looked at.
        if (carData.carName != "McLaren")
        {
            PopUp.Create(PopUp.eStyle.Ok, this.gameObject, "", "", "NotEventCarUserMessage");
            return;
        }

        if (info != null)
        {
            // Only a score that beats the stored one, or any score when none is stored, gets the
            // confirmation popup carrying the handler name GrandPrixRegistOk.
            if (CheckScore() == true)
            {
                PopUp pop = PopUp.Create(PopUp.eStyle.OkCancel, this.gameObject, "GrandPrixRegistOk", "", "GrandPrixMessage", titleLabel.text);
                pop.SetLabelSize(24, 24);
            }
            else
            {
                if (Glocalization.instance.spec.isDebugLog == true)
                    Debug.Log("CheckScore False");
                // The refusal popup is given both the stored grand prix score and the current
                // total score.
                PopUp pop = PopUp.Create(PopUp.eStyle.Done, this.gameObject, "", "", "GrandPrixNotRegist", info.score, Player.instance.totalResultScore);
                pop.SetLabelSize(24, 24);
            }
        }
    }

    void GrandPrixRegistOk()
    {
        // The first-of-day check must run before sending, since isFirst decides the reward popup
        // shown once the server answers.
        if (CheckAddDate() == true)
        {
            isFirst = true;
        }

        SendGrandPrixRegist();
    }

    /// <summary>
    /// Sends registration without the first-of-day check, so isFirst keeps the value an earlier
    /// GrandPrixRegistOk left.
    /// </summary>
    void UseTrophyOk()
    {
        SendGrandPrixRegist();
    }

    void NotUseTrophyCancel()
    {
        PopUp.Create(PopUp.eStyle.Done, this.gameObject, "", "", "GrandRegistCancel");
    }

    void BuyTrophyOk()
    {
        // Opens the trophy shop for the current account and sets its local z to -50, keeping x and
        // y as created.
        ShopTrophy shopTrophy = ShopTrophy.Create(HTTP.instance.accountSeq);

        Vector3 pos = shopTrophy.transform.localPosition;
        pos.z = -50;
        shopTrophy.transform.localPosition = pos;
    }

    void ReusltRegistOk()
    {
		GameObject go = GameObject.Instantiate(Resources.Load("UI/Prefabs/WebView")) as GameObject;
        NoticeUrl noticeUrl = go.GetComponent<NoticeUrl>();

		// The web view address is built from the current total score and the social platform's
		// game server user ID, then opened through the NoticeUrl component of the instantiated
		// prefab.
		string url = Generic_HTTP.GrandPrixScoreWebView(Player.instance.totalResultScore, SocialPlatformDataBase.instance.userData.gameServerUserID);

        noticeUrl.Show(url, true);
    }

    void CompleteGranPrixRegistServer()
    {
        Loading.ReleaseObject();

        HTTP_GrandPrixRegist registPacket = (HTTP_GrandPrixRegist)HTTP_Recv.instance.GetRecvData("HTTP_GrandPrixRegist");

        // The server's remaining trophy count replaces the local one, keeping the two in step.
        PlayerDataBase.instance.trophyCount = registPacket.remainTrophyCnt;

		CarDynamicData carData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.recentCarName);
		string cameraType = Player.instance.GetCameraType();
		string playMode = (CRSystem.g_arrangement == (long)CRSystem.eArrangement.Sequence) ? "S" : "R";
        // Disabling the button stops a second registration from this panel for the same result.
        grandPrixAddButton.isEnabled = false;

        PopUp pop = null;
        ReusltRegistOk();
        // The reward popup follows the web view only when this registration was the first of the
        // day.
        if (isFirst == true)
        {
            pop = PopUp.Create(PopUp.eStyle.Done, this.gameObject, "", "", "GrandRegistReward");
            pop.SetLabelSize(24, 24);
        }
		// A fresh info request follows so the standing can be refreshed;
		// CompleteGrandPrixInfoServer is the matching handler that updates the rate view.
		Generic_HTTP.GrandPrixInfo(this.gameObject, new Generic_HTTP.OnRequest(HTTP_Recv.instance.WaitForGrandPrixInfo));
    }

    void FailGrandPrixRegistServer()
    {
        Loading.ReleaseObject();

        if (Glocalization.instance.spec.isDebugLog == true)
            Debug.Log("FailGrandPrixRegistServer");
    }

    void CompleteGrandPrixInfoServer()
    {
        // FindObjectOfType returns null when no GrandPrixRateView exists in the scene, so this
        // handler needs one loaded.
        GrandPrixRateView rateView = FindObjectOfType(typeof(GrandPrixRateView)) as GrandPrixRateView;
        rateView.UpdateRateLabel();
    }

    void FailGrandPrixInfoServer()
    {

    }

    void SendGrandPrixRegist()
    {
        CarDynamicData carData = CarInfoManager.instance.GetCarDataByName(CRSystem.instance.recentCarName);
        // The registration command is sent the car's index, looked up from the recent car name.
        StartCoroutine(WaitForGrandPrixRegist(carData.index));
    }

    IEnumerator WaitForGrandPrixRegist(int _index)
    {
        // A loading overlay covers the wait; the result is taken from the command before
        // DestroyInstance releases it, and only then is the success or failure handler chosen.
        Loading.Create("WaitForGrandPrixRegist");

        ODGrandPrixRegistCommand command = OANetCommand.MakeInstance<ODGrandPrixRegistCommand>();
        command.Init(_index);
        yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));

        ResponseResult result = command.responseResult;
        command.DestroyInstance();

        Loading.ReleaseObject();

        if (result.isSuccess == true)
            CompleteGranPrixRegistServer();
        else
            FailGrandPrixRegistServer(result.errorCode);
    }

    void FailGrandPrixRegistServer(string errorCode)
    {
        HTTP_GrandPrixInfo info = (HTTP_GrandPrixInfo)HTTP_Recv.instance.GetRecvData("HTTP_GrandPrixInfo");

        PopUp pop;
        // Each error code is shown as a popup keyed by the code itself; GPX_1000 also passes the
        // stored and current scores, and GPX_1002 passes the handler name BuyTrophyOk, which opens
        // the trophy shop.
        switch (errorCode)
        {
            case "GPX_1000":
                pop = PopUp.Create(PopUp.eStyle.Done, this.gameObject, "", "", errorCode, info.score, Player.instance.totalResultScore);
                break;
            case "GPX_1002":
                pop = PopUp.Create(PopUp.eStyle.Done, this.gameObject, "BuyTrophyOk", "", errorCode);
                break;
            default:
                pop = PopUp.Create(PopUp.eStyle.Done, this.gameObject, "", "", errorCode);
                break;
        }
        pop.SetLabelSize(24, 24);
    }

    bool CheckScore()
    {
        HTTP_GrandPrixInfo info = (HTTP_GrandPrixInfo)HTTP_Recv.instance.GetRecvData("HTTP_GrandPrixInfo");
        if (info == null)
            return false;

        // Example: stored 5000 and current 5200 gives true, an equal 5000 gives false, and a
        // stored 0 accepts any score.
        return info.score == 0 || Player.instance.totalResultScore > info.score;
    }

    bool CheckAddDate()
    {
        HTTP_GrandPrixInfo info = (HTTP_GrandPrixInfo)HTTP_Recv.instance.GetRecvData("HTTP_GrandPrixInfo");
        if (info == null)
            return false;

        // An empty join date counts as never joined, so the registration counts as the first of
        // the day.
        if (string.IsNullOrEmpty(info.joinDate))
        {
            if (Glocalization.instance.spec.isDebugLog == true)
                Debug.Log("111111");
            return true;
        }

        System.DateTime joinDate = GOStatic.ConvertUtcToDateTime(info.joinDate);
        System.DateTime now = System.DateTime.Now;
        // Only the calendar date is compared, against DateTime.Now: a join earlier the same day
        // returns false, any other day returns true.
        if (joinDate.Year == now.Year && joinDate.Month == now.Month && joinDate.Day == now.Day)
        {
            if (Glocalization.instance.spec.isDebugLog == true)
                Debug.Log("2222222");
            return false;
        }

        if (Glocalization.instance.spec.isDebugLog == true)
            Debug.Log("333333");
        return true;
    }
}
