/*
 * Runs the global-ranking tab: each activation sets the top-bar title and, unless a load is
 * already running, starts InitCoroutine. The first run fetches the shared ranking data and then
 * the group ranking list from the server, stores both in GlobalRankingDataBase, and builds
 * m_MainUI from them. Later runs only reactivate the common panel. Every finished run also starts
 * a loop that rewrites the endTime label once per second with the time left until the player's
 * reset time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class LobbyRank_GlobalRankPage : NNTabDialogPage
{
	public UIGlobalRankingMain	m_MainUI;

	public bool isOn;
	public bool isFirstActive;
	/// <summary>
	/// Stops OnActive from starting a second InitCoroutine while one is still waiting on the
	/// network. It is set at the start of the coroutine and cleared at its end.
	/// </summary>
	private bool m_IsDoingInit;

	public UILabel endTime;

	public override void OnInitialize()
	{
		base.OnInitialize();
		
		isFirstActive = true;
		
		Debug.LogWarning("GlobalRankPage OnInitialize");
		endTime = GameObject.Find( "EndTimerGroup" ).GetComponentInChildren<UILabel>();
	}

	public override void OnActive()
	{
		base.OnActive();

		LobbyTopBarContents.instance.pageName = Localization.instance.Get("GlobalRanking_Title");


		if( m_IsDoingInit == false )
			StartCoroutine( InitCoroutine() );
	}

	public override void OnDeactive()
	{
		base.OnDeactive();
	}

	IEnumerator InitCoroutine()
	{
		m_IsDoingInit = true;
		
		Loading.Create("InitGlobalRank");

  		bool isUpdateGroupList = PlayerDataBase.instance.isExistGroup;

		// The loop runs at most once, and each break is an early exit. A break skips the remaining
		// requests but still falls through to releasing the loading indicator and updating the UI.
		// Both queries go out only on the first run, and only when the player belongs to a group.
		while( true )
		{
			yield return null;
			
			//final loading 에서 한번만 인포 패킷을 보냄.
			if( isFirstActive == false )
				break;
			
			if( isUpdateGroupList == false )
				break;
		
			NetQuery.GlobalRankingCommon queryCommon = new NetQuery.GlobalRankingCommon();
			queryCommon.Build();	
			NetDispatcherResult dispatcherResult = new NetDispatcherResult();
			yield return StartCoroutine( NetDispatcher.instance.DispatchSync( queryCommon, dispatcherResult ) );

			if( dispatcherResult.isNetError == true )
				break;
			
			if( dispatcherResult.isSuccess == false )
				break;
				
			NetRecive.GlobalRankingCommon packetCommon = dispatcherResult.GetReciveData<NetRecive.GlobalRankingCommon>();
	        GlobalRankingDataBase.instance.UpdateCommonData( packetCommon );

			NetQuery.GlobalRankingList queryRankingList = new NetQuery.GlobalRankingList();
			queryRankingList.Build();
			
			dispatcherResult = new NetDispatcherResult();
			yield return StartCoroutine( NetDispatcher.instance.DispatchSync( queryRankingList, dispatcherResult ) );

			if( dispatcherResult.isNetError == true )
				break;
			
			if( dispatcherResult.isSuccess == false )
				break;
				
			NetRecive.GlobalRankingList packetRankingList = dispatcherResult.GetReciveData<NetRecive.GlobalRankingList>();
			GlobalRankingDataBase.instance.UpdateGroupData( packetRankingList );
			
			break;
		}

		Loading.ReleaseObject();


		// isFirstActive is still true here even if a request failed. So the full UI build happens
		// on the first run either way, with whatever data the database holds.
		if( isFirstActive == true )
		{
			_UIUpdate();
		}
		else
		{
			m_MainUI.m_RankCommon.OnActive();
		}
		

		isFirstActive = false;

		StartCoroutine( TimerUpdater() );

		m_IsDoingInit = false;
	}

	protected void _UIUpdate()
	{
		if(Glocalization.instance.spec.isDebugLog == true)
			Debug.Log("_UIUpdate in");
			
		isOn = true;

		m_MainUI.Init( GlobalRankingDataBase.instance, PlayerDataBase.instance.isExistGroup );

		if(Glocalization.instance.spec.isDebugLog == true)
			Debug.Log("_UIUpdate out");
		
	}
	
	protected override void Update()
	{
		base.Update();
	}
	
	IEnumerator TimerUpdater()
	{
		while( true )
		{
			yield return new WaitForSeconds( 1 );

			SetEndTimer();
		}
	}

	void SetEndTimer()
	{
		System.DateTime curDateTime = System.DateTime.Now;
		// resetTime must be a 12-digit year-month-day-hour-minute string, because ParseExact
		// throws on any other shape.
		System.DateTime reSetTime = System.DateTime.ParseExact(PlayerDataBase.instance.resetTime, "yyyyMMddHHmm", null);
		// Negative once the reset time has passed, and each part is then clamped to zero so the
		// label shows zeros. Hours, minutes and seconds are what is left after whole days. For
		// example, 1 day 3 h 5 min 9 s gives day 1 and "03", "05", "09".
		System.TimeSpan timeSpan = reSetTime - curDateTime;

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
		
		string endTimer = string.Format( Localization.instance.Get("GlobalRanking_resetTimer"), day, tmpHour, tmpMin, tmpSec );
		endTime.text = endTimer;
	}
}
