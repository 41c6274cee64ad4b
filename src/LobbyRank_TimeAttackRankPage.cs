/*
 * Runs the time-attack ranking tab. OnInitialize shows or hides the event buttons according to
 * ContentsEnableController. On the first activation InitCoroutine fetches the ranking list when
 * time-attack mode is enabled, or fills the database with CreateEditorMode when it is not, and
 * then has timeAttackRankScrollList build the rows. While the page is active, Update refreshes the
 * reset countdown about once per second. The remaining handlers open web views or popups for the
 * lobby's event buttons.
 */
using UnityEngine;
using System.Collections;

public class LobbyRank_TimeAttackRankPage : NNTabDialogPage
{	
	public GameObject timeAttackScrollList_Obj;
	
	public UIGrid menuGrid;
	
	public TimeAttackRankScrollList timeAttackRankScrollList;
	
	private UILabel endTime;
	/// <summary>
	/// Set to false after the first InitCoroutine run, whatever its outcome. So the ranking request
	/// and the row build happen once per page lifetime.
	/// </summary>
	private bool isFirstActive = true;
	
	/// <summary>
	/// Seconds until the next countdown refresh. Update counts it down by frame time and puts it
	/// back to 1.
	/// </summary>
	private float timer = 1;
	private bool isEndTime = false;
	
	private bool m_isDoingInit = false;
	
	protected PopupStd.ResultHandle m_PopupResultHandle;

	public GameObject m_MainMenuViewTireScore;
	public GameObject m_AttendEventButton;
	public GameObject m_FortuneButton;
	public GameObject m_GatheringAlphabetButton;
	public GameObject m_AwardRewardButton;
	
	public override void OnInitialize()
	{
		base.OnInitialize();

		endTime = GameObject.Find( "EndTimerGroup" ).GetComponentInChildren<UILabel>();
		
		NNUtil.SetActive( m_MainMenuViewTireScore, false );		
				
		if( ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.loginAttendEvent ) == true )
		{
			NNUtil.SetActive( m_AttendEventButton, true );
		}
		else
		{
			NNUtil.SetActive( m_AttendEventButton, false );
		}
		
		if( ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.SAJU_2014 ) == true )
		{
			NGUITools.SetActive( m_FortuneButton, true );
		}
		else
		{
			NGUITools.SetActive( m_FortuneButton, false );
		}
				
		if( ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.LetterEvent ) == true )
		{
			NGUITools.SetActive( m_GatheringAlphabetButton, true );
		}else{
			NGUITools.SetActive( m_GatheringAlphabetButton, false );
		}

		if( ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.AwardTop5) == true )
		{
			NGUITools.SetActive( m_AwardRewardButton, true );
		}else{
			NGUITools.SetActive( m_AwardRewardButton, false );
		}
				
		// Runs after every toggle so the grid lays out only the buttons left active, with no gaps
		// for hidden ones.
		menuGrid.Reposition();
		
		// One delegate is shared by the attend, awards and alphabet popups, and its handler
		// ignores the result.
		m_PopupResultHandle = new PopupStd.ResultHandle( PopupResultHandle );
	}

	public override void OnActive()
	{
		base.OnActive();

		LobbyTopBarContents.instance.pageName = Localization.instance.Get("TimeAttack");
				
		if( m_isDoingInit == false )
			StartCoroutine( InitCoroutine() );
		
		// Update starts refreshing the countdown from the next frame, and OnDeactive clears this
		// again.
		isEndTime = true;
	}

	IEnumerator InitCoroutine()
	{
		m_isDoingInit = true;
		
		// Single-pass loop, as on the global page. A break ends it early, yet the rows are still
		// built from whatever the database holds.
		while( true )
		{
			yield return null;
			
			//final loading 에서 한번만 인포 패킷을 보냄.
			if( isFirstActive == false )
				break;
			
			if( ContentsEnableController.IsEanble( ContentsEnableController.eContentsType.TimeAttackMode ) == true )
			{
				NetQuery.TimeAttackRankingList timeRankingList = new NetQuery.TimeAttackRankingList();
				timeRankingList.Build();	
				NetDispatcherResult dispatcherResult = new NetDispatcherResult();
				yield return StartCoroutine( NetDispatcher.instance.DispatchSync( timeRankingList, dispatcherResult ) );

				if( dispatcherResult.isNetError == true )
					break;
			
				if( dispatcherResult.isSuccess == false )
				{
					PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, dispatcherResult.errorCode );
					break;
				}
				
				NetRecive.TimeAttackRankingList packetRankingList = dispatcherResult.GetReciveData<NetRecive.TimeAttackRankingList>();
				TimeAttackRankingDataBase.instance.UpdateGroupData( packetRankingList );

				NotifyPopupManager.instance.PopupLastWeekTimeAttack();
				
			}
			else
			{
				// With the mode disabled, no request is sent and the database is filled locally
				// instead.
				TimeAttackRankingDataBase.instance.CreateEditorMode();
			}
			
			break;
		}

		Loading.ReleaseObject();

		if( isFirstActive == true )
		{
			StartCoroutine( timeAttackRankScrollList.CreateRank() );
			isFirstActive = false;
		}
		
		m_isDoingInit = false;
	}
	
	public override void OnDeactive()
	{
		base.OnDeactive();
		
		isEndTime =false;
	}
	
	//friend event
	void OnPlusFriend()
	{
		Application.OpenURL( "http://friend-event.example/" );
	}
	
	void OnAwardReward()
	{
		GameObject popup = (GameObject)GameObject.Instantiate( Resources.Load( "UI/Prefabs/WebView" ) );
		NoticeUrl win = popup.GetComponent<NoticeUrl>();
		
		string url = Generic_HTTP.ChaChaAwardRewardWebView();

		win.Show( url, true );
	}
	
	void OnAlertPop()
	{
		StartCoroutine(ShowNoticeroutine());
	}
	
	IEnumerator ShowNoticeroutine()
	{
		yield return StartCoroutine( ShowNotice() );
	}
	
	IEnumerator ShowNotice()
	{
		if( Glocalization.instance.spec.isDebugLog == true )
			Debug.Log("Update Popup");
 
		
		// The receiver is made before the call so its handle can take the response. It is
		// destroyed only after its result has been read.
		ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
		DraveLioervice.instance.ShowNotice( Reciver.responseHandle);

		yield return StartCoroutine( Reciver.WaitForRecive() );
		ResponseResult result = Reciver.result;
		Reciver.DestroyInstance();
		
		// The outcome is only logged, and nothing else depends on it.
		if( result.isSuccess == true )
		{
			if( Glocalization.instance.spec.isDebugLog == true )
				Debug.Log("ShowNotice is Success");
			
		}
		else if( Glocalization.instance.spec.isDebugLog == true )
				Debug.Log("ShowNotice is Success not");
		
	}
	
	void OnSendTireEventScore()
	{
		SendTireEvent.Create( null );
	}
	
	void OnChaChaAwardsEvent()
	{
		ChaChaAwardsPop.Create( m_PopupResultHandle );
	}
	
	void OnGatheringAlphabet()
	{
		GatheringAlphabetEventPopup.Create( m_PopupResultHandle );
	}

	void OnFortune()
	{
		StartCoroutine( CheckFortune() );
	}
	
	IEnumerator CheckFortune()
	{

		NetQuery.FortuneEvent query = new NetQuery.FortuneEvent();
		query.Build();

		NetDispatcherResult dispatchResult = new NetDispatcherResult();
		
		Loading.Create("OnFortune");
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, dispatchResult ) );
		// Released before the result is checked, so the indicator closes on both success and
		// failure.
		Loading.ReleaseObject();
		
		if( dispatchResult.isSuccess == true )
		{
			OnFortuneWebView();
		}else{
			// On failure a yes/no popup is shown, and it is given this object and the name
			// OnBuyTrophy.
			PopUp.Create( PopUp.eStyle.YesNo, this.gameObject, "OnBuyTrophy", string.Empty, "FortuneEvent_Fail_Popup");
		}
	}

	void OnFortuneWebView()
	{
		GameObject popup = (GameObject)GameObject.Instantiate( Resources.Load( "UI/Prefabs/WebView" ) );
		NoticeUrl win = popup.GetComponent<NoticeUrl>();
		
		string url = Generic_HTTP.FortuneWebViewUrl();
		string param = Generic_HTTP.FortuneWebViewParam();
		win.Show( url, param, true );		
	}

	void OnBuyTrophy()
	{
		Vector3 targetPos = this.transform.localPosition;
		Vector3 v = new Vector3( 0, 0, -150.0f );
		
		// Opens the trophy shop at z -150 for the current account.
		ShopTrophy.Create( v, HTTP.instance.accountSeq );
	}
	
	void OnAttendEvent()
	{
		AttendEventPop.CreateAttendEventPop( m_PopupResultHandle, false );
	}
	
	void PopupResultHandle( PopupResult Result )
	{
	}
	
	protected override void Update()
	{
		base.Update();
		
		if( isEndTime == true )
		{
			// Counts down by frame time, so at 60 fps roughly 60 frames pass between refreshes.
			timer -= Time.deltaTime;
			if( timer <= 0 )
			{
				timer = 1;
				SetEndTimer();
			}
		}
	}

	void SetEndTimer()
	{
		string resetDueTime = CRSystem.instance.tARemainDueTime;
		
		// An empty due time leaves the label as it was until the value arrives.
		if( string.IsNullOrEmpty( resetDueTime ) == true )
			return;
		
		System.DateTime curDateTime = System.DateTime.Now;
		System.DateTime reSetTime = System.DateTime.ParseExact(resetDueTime, "yyyyMMddHHmm", null);
		System.TimeSpan timeSpan = reSetTime - curDateTime;

		// Same clamping as the global page: a passed due time shows zeros, and hours are what
		// remains after whole days.
		int day		= Mathf.Max( timeSpan.Days, 0);
		int hour 	= Mathf.Max( timeSpan.Hours, 0);
		int min 	= Mathf.Max( timeSpan.Minutes, 0);
		int sec		= Mathf.Max( timeSpan.Seconds, 0);
		
		string tmpHour	= hour.ToString();
		string tmpMin	= min.ToString();
		string tmpSec	= sec.ToString();
		
		if( hour < 10 )
			tmpHour = "0" + tmpHour;
		if( min < 10 )
			tmpMin = "0" + tmpMin;
		if( sec < 10 )
			tmpSec = "0" + tmpSec;
		
		string endTimer = string.Format( Localization.instance.Get("ResetTimeAttackRank"), day, tmpHour, tmpMin, tmpSec );
		endTime.text = endTimer;
	}
}
