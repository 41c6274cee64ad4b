/*
 * Drives the one-on-one versus result panel through four states. Init(status) hides every button
 * and label, then shows only those for the state. For ViewResult and PlayResult it fills both
 * VersusUserInfo panels from the stored VersusData, decides the winner with CheckResult, and
 * either shows a Reward button (win) or sends the reward request right away (loss).
 * CompleteVersusRewardServer and FailVersusRewardServer handle the reply: a win opens the
 * VersusReward popup, a loss just updates gold, and both remove the versus entry. Sending a new
 * challenge is throttled per opponent through a PlayerPrefs date keyed by user id, where "Empty"
 * means no recent challenge.
 */
using UnityEngine;
using System;

public class VersusResult : MonoBehaviour {

	/// <summary>
	/// ViewResult shows the result of a challenge this player received; PlayResult shows the result
	/// right after playing a challenge this player sent.
	/// </summary>
	public enum eStatus{
		 Intro,	ApplyVersus, ViewResult,   PlayResult,
	}
	
	/// <summary>
	/// Each value is used as an index into the label array, so the inspector order must match.
	/// </summary>
	public enum eLabel{
		 Ment		,  GoldAmt
	}
	
	/// <summary>
	/// Each value is used as an index into the button array, so the inspector order must match.
	/// </summary>
	public enum eButtonType{
		Ok			,  Reward		,	ApplyVersus	,
		Rank		,	Ready		, 	Store	,
	}
	
	public UILabel versusLabel;
	public VersusUserInfo myInfo;
	public VersusUserInfo otherInfo;	
	public UIButton[] button;
	public UILabel[] label;	
	
	/// <summary>
	/// True when the local player won. Init sets it for ViewResult and PlayResult, and
	/// CompleteVersusRewardServer reads it to choose between the reward popup and a plain gold
	/// update.
	/// </summary>
	bool playResult;
	public eStatus versusStatus;
	public AudioSource matchingSound;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	float showTime = 0f;
	/// <summary>
	/// The four-argument Init sets these three fields; Update uses them to notify a receiver and
	/// close the panel.
	/// </summary>
	bool _autoDestroy;
	GameObject eventReciver;
	string functionName;
	void Update ()
	{
		if(_autoDestroy)
		{
			// The timer is bumped after the check, so the message fires on the first frame after
			// more than 3 seconds have built up. With no receiver or an empty function name, the
			// panel never closes on its own.
			if(showTime > 3f
			&& eventReciver != null
			&& !string.IsNullOrEmpty(functionName))
			{
				showTime = 0f;
				eventReciver.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
				// SendMessage runs first, so the receiver is called while this panel still exists.
				DestroyImmediate(gameObject);
			}
			showTime += Time.deltaTime;
		}
	}
	
	public void Init(eStatus status, GameObject sender, string finishMethod, bool autoDestroy)
	{
		// The state UI is built before the callback fields are set; the countdown starts from the
		// next Update.
		Init(status);
		eventReciver = sender;
		functionName = finishMethod;
		_autoDestroy = autoDestroy;
	}

	/// <summary>
	/// Hides every entry so that Init only has to switch on the ones the new state needs.
	/// </summary>
	void UnVisibleAll(){
		foreach( UIButton el in button){
			NGUITools.SetActive(el.gameObject, false);
		}
		
		foreach(UILabel el in label){
			NGUITools.SetActive(el.gameObject,false);
		}
	}
	
	public void Init(eStatus status){
		 versusStatus =status;
		 UnVisibleAll();	
		
		 // Looked up with versusRankType, while OnApply uses currentRankType. ApplyVersus and
		 // PlayResult read userId from this value only when it is not null.
		 CRSystem.RankData versusUser = CRSystem.instance.GetRankInfo(CRSystem.instance.versusRankType, CRSystem.instance.myAccountSeq);

		if (versusUser == null && Glocalization.instance.spec.isDebugLog)
			Debug.Log("versusUser is NULL!");
		
		 CRSystem.VersusData data = null;
		
			switch(status){
  			// Intro shows only the intro message and plays the matching sound; no scores or
  			// buttons.
  			case eStatus.Intro:
				 myInfo.Init(VersusUserInfo.eType.My, CRSystem.instance.myAccountSeq);
				 otherInfo.Init(VersusUserInfo.eType.Other, CRSystem.instance.myAccountSeq);
				 matchingSound.Play();
				 NGUITools.SetActive(label[(int)eLabel.Ment].gameObject, true);
				 label[(int)eLabel.Ment].text = Localization.instance.Get("VersusIntro");
			break;
      		case eStatus.ApplyVersus:
				 myInfo.Init(VersusUserInfo.eType.My, CRSystem.instance.myAccountSeq);
				 otherInfo.Init(VersusUserInfo.eType.Other, CRSystem.instance.myAccountSeq);			
				// The apply button appears only when the rank entry exists and no challenge to
				// that user is recorded within the last 7 days.
				if(versusUser != null && CheckSendMessageKakao(versusUser.userId) == false)
				NGUITools.SetActive(button[(int)eButtonType.ApplyVersus].gameObject, true);
				else 
					NGUITools.SetActive(button[(int)eButtonType.ApplyVersus].gameObject, false);
				
				 NGUITools.SetActive(button[(int)eButtonType.Rank].gameObject, true);
				 NGUITools.SetActive(button[(int)eButtonType.Store].gameObject, true);
				 NGUITools.SetActive(button[(int)eButtonType.Ready].gameObject, true);
				 NGUITools.SetActive(label[(int)eLabel.GoldAmt].gameObject, true); 
				 label[(int)eLabel.GoldAmt].text = PlayerDataBase.instance.goldAmount.ToString();
				 myInfo.VisibleScore(true,Player.instance.totalResultScore);
			break;
			case eStatus.ViewResult:
				 myInfo.Init(VersusUserInfo.eType.My, CRSystem.instance.versusAccountSeq);
				     otherInfo.Init(VersusUserInfo.eType.Other, CRSystem.instance.versusAccountSeq);
				       // ViewResult looks up the opponent by versusAccountSeq, unlike the other
				       // states, which pass myAccountSeq.
				       data = CRSystem.instance.GetMatchVersusData(CRSystem.instance.versusReceivedSeqNo); // 내가 받은 도전장의 시퀀스 넘버.
			
				 // If no versus data exists, only names and pictures are shown and no result is
				 // decided.
				 if (data!=null) {
				
				 playResult = CheckResult(data);
				 myInfo.Result(playResult);
				 otherInfo.Result(!playResult);
				
				 myInfo.VisibleScore(true, (int)data.score);
				 otherInfo.VisibleScore(true, (int)data.versusScore);
				
				 myInfo.VisibleGold(true, (int)data.gold);
				 otherInfo.VisibleGold(true,(int)data.versusGold);
				
				 NGUITools.SetActive(label[(int)eLabel.Ment].gameObject, true);
				 if( playResult){
					 label[(int)eLabel.Ment].text = Localization.instance.Get("VersusIntro");
					 NGUITools.SetActive(button[(int)eButtonType.Reward].gameObject, true);
					 // Writing "Empty" clears the stored challenge date, so CheckSendMessageKakao
					 // returns false for this user again.
					 PlayerPrefs.SetString(data.rankData.userId.ToString(), "Empty");
				 }
				 else {				 
				 	label[(int)eLabel.Ment].text = Localization.instance.Get("VersusLose");
				 	NGUITools.SetActive(button[(int)eButtonType.Ok].gameObject, true);
					
					 // On a loss the reward request is sent at once and only an OK button is
					 // shown; on a win the request waits for OnReward.
					 Generic_HTTP.VersusReward(gameObject, HTTP_Recv.instance.WaitForVersusReward, data.gameMode, 
				      CRSystem.instance.versusReceivedSeqNo, CRSystem.instance.versusAccountSeq);
					CRSystem.RankData versusPlayer =   CRSystem.instance.GetRankInfo(CRSystem.instance.currentRankType, CRSystem.instance.versusAccountSeq);
					if (versusPlayer!=null)
					Generic_HTTP_Log.MatchLoseGold(0L, versusPlayer.userId, CRSystem.instance.versusReceivedSeqNo);
					
					 PlayerPrefs.SetString(data.rankData.userId.ToString(), "Empty");
				 }
				
				 }
			break;
			case eStatus.PlayResult:
				 myInfo.Init(VersusUserInfo.eType.My, CRSystem.instance.myAccountSeq);
				     otherInfo.Init(VersusUserInfo.eType.Other, CRSystem.instance.myAccountSeq);
					     data = CRSystem.instance.GetMatchVersusData(CRSystem.instance.versusApplyMeSeqNo); // 내가 보낸 도전장의 시퀀스 넘버.


				 if (data == null && Glocalization.instance.spec.isDebugLog)
				 	Debug.Log("PlayResult vd is NULL!!!!");
				
				 if (data!=null) {

				 // The stored entry is overwritten with the run just played before comparing, so
				 // CheckResult judges this game against the opponent's stored numbers.
				 data.score = Player.instance.totalResultScore; // 내 점수
				 data.chacha = Player.instance.chaCount;
				 data.carDestroy = Player.instance.destroyCount;
				 data.gold = Player.instance.coin;// 획득 골드
					
				 // Distance is doubled and truncated; a moveDistance of 150.4 becomes 300.8 and is
				 // stored as 300.
				 data.distance = (long)(Player.instance.moveDistance*2);

				 playResult = CheckResult(data);
				 myInfo.Result(playResult);
				 otherInfo.Result(!playResult);
				 myInfo.VisibleScore(true, (int)data.score);
				 otherInfo.VisibleScore(true, (int)data.versusScore);
				
				 myInfo.VisibleGold(true, (int)data.gold);
				 otherInfo.VisibleGold(true,(int)data.versusGold);
				
				 NGUITools.SetActive(label[(int)eLabel.Ment].gameObject, true);
				 if( playResult){
					 label[(int)eLabel.Ment].text = Localization.instance.Get("VersusIntro");
					 NGUITools.SetActive(button[(int)eButtonType.Reward].gameObject, true);
					
					if (versusUser != null)
					PlayerPrefs.SetString(versusUser.userId.ToString(), "Empty");
				 }
				 else {				 
				 	label[(int)eLabel.Ment].text = Localization.instance.Get("VersusLose");
					// After a loss the panel offers the same next steps as ApplyVersus (rank,
					// store, ready and the gold count), but no apply button.
					NGUITools.SetActive(button[(int)eButtonType.Rank].gameObject, true);
					NGUITools.SetActive(button[(int)eButtonType.Store].gameObject, true);
					NGUITools.SetActive(button[(int)eButtonType.Ready].gameObject, true);
					NGUITools.SetActive(label[(int)eLabel.GoldAmt].gameObject, true);
					label[(int)eLabel.GoldAmt].text = PlayerDataBase.instance.goldAmount.ToString();
					Generic_HTTP.VersusReward(gameObject, HTTP_Recv.instance.WaitForVersusReward, data.gameMode, 
				           CRSystem.instance.versusApplyMeSeqNo, CRSystem.instance.myAccountSeq);
					
					CRSystem.RankData versusPlayer =   CRSystem.instance.GetRankInfo(CRSystem.instance.currentRankType, CRSystem.instance.myAccountSeq);
					 if(versusPlayer!=null)
					 Generic_HTTP_Log.MatchLoseGold(0L, versusPlayer.userId, CRSystem.instance.versusApplyMeSeqNo );
					
					if (versusUser != null)
					PlayerPrefs.SetString(versusUser.userId.ToString(), "Empty");
				 }
				
				 }
			break;
		}

	}
	
	/// <summary>
	/// Compares the two players field by field in this order: score, chacha, gold, cars destroyed,
	/// distance. The first field that differs decides. Example: scores 500 and 500 tie, so chacha 3
	/// against 2 returns true. A tie on every field returns false and counts as a loss.
	/// </summary>
	bool CheckResult(CRSystem.VersusData vd) {

		if (vd.score > vd.versusScore)
			return true;

		if (vd.score != vd.versusScore)
			return false;
		
		if (vd.chacha > vd.versusChacha)
			return true;

		if (vd.chacha != vd.versusChacha)
			return false;
		
		if (vd.gold > vd.versusGold)
			return true;

		if (vd.gold != vd.versusGold)
			return false;
		
		if (vd.carDestroy > vd.versusCarDestroy)
			return true;
		    
		if (vd.carDestroy != vd.versusCarDestroy)
			return false;
		
		if (vd.distance > vd.versusDistance)
			return true;
		else 
			return false;
	}
	
	/// <summary>
	/// Only a ViewResult panel closes on OK; in other states the call does nothing.
	/// </summary>
	void OnOk() // 디스트로이 해주자
	{
		if (versusStatus == eStatus.ViewResult) 
		DestroyImmediate(this.gameObject);
	}
	
	/// <summary>
	/// Returns true while a challenge to this user was recorded less than 7 whole days ago.
	/// Example: a stored time 6 days and 23 hours back gives Days = 6, so sending stays blocked. A
	/// missing key gives the "Empty" default and returns false.
	/// </summary>
	bool CheckSendMessageKakao(string userId)
	{
		string timeString = PlayerPrefs.GetString(userId.ToString(), "Empty");
		if (timeString == "Empty") return false;
		// Convert.ToDateTime parses using the current culture and throws FormatException on a
		// string it cannot read.
		DateTime versusTime = Convert.ToDateTime(timeString);
		DateTime target = DateTime.Now;
		
		if ((target - versusTime).Days >= 7) // 일주일 지났으면 다시 보낼 수 있게 한다.
		return false;
		else return true;
	}
	
	const int RANK_PERIOD = 7;
	 /// <summary>
	 /// Returns the whole days from today until newStartDate, or 7 when that date is empty.
	 /// Example: a start date three days after today gives 3, and a date in the past gives a
	 /// negative count.
	 /// </summary>
	 int GetNewWeekStart ()
	{
		int diffday = RANK_PERIOD;
		string stawday = CRSystem.instance.newStartDate; //보낸 이의 일주일이 다 지났는가.
		if (!string.IsNullOrEmpty(stawday))
		{
			System.DateTime today = System.DateTime.Today;
			// ParseExact needs exactly yyyyMMdd and throws FormatException on anything else.
			System.DateTime dt = System.DateTime.ParseExact(stawday, "yyyyMMdd", null);
			diffday = (dt - today).Days;
		}

		return diffday;
	}
 	
	void OnApply(GameObject sender)
	{
		// Uses currentRankType, while Init's apply-button check uses versusRankType.
		CRSystem.RankData versusUser = CRSystem.instance.GetRankInfo(CRSystem.instance.currentRankType, CRSystem.instance.myAccountSeq);
		if (versusUser != null && CheckSendMessageKakao(versusUser.userId) == false)
		{	
			Vector3 pos = new Vector3(0f,0f,-250f);
			// Opens an OK/Cancel prompt that shows the current total score, passing this object
			// and the method name SendVersusKakao to the popup.
			PopUp.Create(pos, PopUp.eStyle.OkCancel, gameObject, "SendVersusKakao", string.Empty, "VersusApplyPopup", Player.instance.totalResultScore );
		}
	}

	void SendVersusKakao()
	{
	}
	
	//HTTP로 보상을 줘보자.
	void OnReward(GameObject sender)
	{
		// The loading indicator is released in CompleteVersusRewardServer or
		// FailVersusRewardServer.
		Loading.Create("VersusReward"); // Loading 넣자.
		CRSystem.VersusData data = null;
		// A received challenge is claimed with versusReceivedSeqNo and the opponent's account,
		// matching the loss-path request in Init.
		if (versusStatus == eStatus.ViewResult)
			{	data = CRSystem.instance.GetMatchVersusData(CRSystem.instance.versusReceivedSeqNo);
			    if (data!=null) {
			    // 리시브 값을 가져와서 보상이랑 바꿔준다.
			     Generic_HTTP.VersusReward(gameObject, HTTP_Recv.instance.WaitForVersusReward, data.gameMode, 
			                               CRSystem.instance.versusReceivedSeqNo, CRSystem.instance.versusAccountSeq);
			}
			}
		if (versusStatus == eStatus.PlayResult)
		{
			    // A sent challenge is claimed with versusApplyMeSeqNo and the player's own
			    // account.
			    data = CRSystem.instance.GetMatchVersusData(CRSystem.instance.versusApplyMeSeqNo);
			    if (data!=null) {
			   	Generic_HTTP.VersusReward(gameObject, HTTP_Recv.instance.WaitForVersusReward, data.gameMode,
			                              CRSystem.instance.versusApplyMeSeqNo,CRSystem.instance.myAccountSeq);	
			}
		}
	}
	
	void CompleteVersusRewardServer()
	{	
		Loading.ReleaseObject();

		long key;
		// Any state other than ViewResult uses the sent-challenge sequence number.
		if(versusStatus == eStatus.ViewResult) 
			key = CRSystem.instance.versusReceivedSeqNo;
		else 
			key = CRSystem.instance.versusApplyMeSeqNo;
		
		if (playResult)
		{
			// On a win the reward popup is created under the "Popup"-tagged object and takes over
			// from this panel.
			GameObject obj = Instantiate(Resources.Load("UI/Prefabs/VersusReward")) as GameObject;
			GameObject pop_root = GameObject.FindGameObjectWithTag("Popup");			
			GOStatic.SetParent(obj, pop_root);
			
			VersusReward reward = obj.GetComponent<VersusReward>();
			// The entry is read before RemoveVersusData below, so the opponent's nickname is still
			// available.
			CRSystem.VersusData vd = CRSystem.instance.GetMatchVersusData(key);
			if (vd!=null)
			reward.Init(vd.rankData.nickname, versusStatus);
			else 
				Debug.Log("Not Find versusData");
			// Code after DestroyImmediate still runs in this call, so the versus entry is removed
			// on both branches.
			DestroyImmediate(gameObject);
		}
		else
		{
			// On a loss the player's gold is set from remainGoldAmt in the cached server reply.
			HTTP_VersusReward versusReward = (HTTP_VersusReward)HTTP_Recv.instance.GetRecvData("HTTP_VersusReward");
			if (versusReward!=null)
			PlayerDataBase.instance.goldAmount = versusReward.remainGoldAmt;
		}
			CRSystem.instance.RemoveVersusData(key);	
	}
	
	
	void FailVersusRewardServer()
	{
		if (Glocalization.instance.spec.isDebugLog)
		Debug.Log("[FailVersusRewardServer]");
		
		// Only the loading indicator is cleared; the panel and its buttons remain so the player
		// can try again.
		Loading.ReleaseObject();
	}
}
