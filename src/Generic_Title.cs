/*
 * Drives the title screen from its fade-in through asset checks, the service check, notices and
 * social login, on to the lobby or a guest race. RunPhase, reached when the previous TitlePhase
 * chains to this one, starts a white fade. Update then steps mPhase from Title_Fade to Title_Anim
 * to Title_ContentsDown and hands off to a chain of coroutines. Each coroutine waits on a
 * ResponseSyncReciver or net dispatcher and either passes success on or opens the reboot popup.
 * When LoginManager raises isCompletedLogin, Update starts the fade into the Lobby scene. Guest
 * play counts plays per day in GamePrefs and loads the Game scene itself.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 게임타이틀의 진행과 관련된 처리를 담당하는 Phase 입니다.
/// </summary>
public class Generic_Title : TitlePhase
{
	/// <summary>
	/// Its subtitle end flag gates the work in Title_Anim, and its legacy animation must stop
	/// before Title_ContentsDown moves on.
	/// </summary>
	public TitleAnimSequence titleAnimSeq;
	/// <summary>
	/// Started when the login flow begins and moved on with NextPhase right before the lobby fade.
	/// </summary>
	public TitlePhase copyrightLabel;
	/// <summary>
	/// Shown when AssetBundleManager reports that asset checking is complete, and hidden once
	/// patching completes.
	/// </summary>
	public ContentsGauge contentsGauge;
	public UIButton m_GuestPlayButton;
	public UIButton m_SocialPlayButton;
	public UIButton m_SocialLoginButton;
	public UISprite titleBg;
	/// <summary>
	/// Kept transparent from Start until the notice steps finish, and made transparent again before
	/// the lobby fade.
	/// </summary>
	public UILabel version;
	/// <summary>
	/// Shown only while waiting for the tap that follows a successful social login.
	/// </summary>
	public GameObject touchScreen;
	//for test module
	public Terms m_AcceptTermsDialog;
	/// <summary>
	/// Shows the main banner page for the notice packet's noticeUrl and answers through a
	/// ResponseSyncReciver handle.
	/// </summary>
	public NoticeUrl noticeUrl;
	public bool AreadyLogin;
	/// <summary>
	/// The white fade started by RunPhase; Update polls it in Title_Fade, destroys its object once
	/// it has ended and clears the reference.
	/// </summary>
	private FadeEffect fade;

	/// <summary>
	/// When the spec marks a test network, Update writes three URLs into elements 0 to 2, so the
	/// array then needs at least three labels.
	/// </summary>
	public UILabel[] testModule;

	/// <summary>
	/// Built once in Awake and passed to the terms dialog each time it is shown.
	/// </summary>
	private PopupStd.ResultHandle m_AcceptTermsResponse;
	/// <summary>
	/// Cleared before the notice popup is shown and set by _NoticeAlertOk; _WaitForNoticePopup
	/// polls it every frame.
	/// </summary>
	protected bool m_IsNoticeAlertOk;

	//--------------------------------------------------------------
	protected override void Awake ( )
	//--------------------------------------------------------------
	{
		base.Awake();
		// Lets the terms dialog report its PopupResult back to AcceptTermsResultHandle.
		m_AcceptTermsResponse = new PopupStd.ResultHandle(AcceptTermsResultHandle);
		AreadyLogin = false;
		// The touch prompt stays hidden until a social login succeeds, and the guest flag starts
		// false so that only OnGuestPlayOk sets it.
		NGUITools.SetActive(touchScreen, false);
		CRSystem.instance.isGuestLogin = false;
	}

	//--------------------------------------------------------------
	protected override void Start ( )
	//--------------------------------------------------------------
	{
		base.Start();

		NGUITools.SetActive(m_GuestPlayButton.gameObject, false);
		// RunPhase sets this state again when the previous phase chains to this one.
		mPhase = ePhase.Title_Fade;

		Input.multiTouchEnabled = false;
		// The stored sound setting is used directly as the global listener volume.
		AudioListener.volume = CRSystem.instance.isSound;
		version.alpha = 0f;
	}

	//--------------------------------------------------------------
	public override void RunPhase ( )
	//--------------------------------------------------------------
	{
		base.RunPhase();
		bg.alpha = 0f;
		// Update reads this fade in Title_Fade, so RunPhase must run before that state is handled.
		fade = FadeEffect.Shot(panel.gameObject, Color.white, 1.0f, 0.0f, 1.0f , false );
		mPhase = ePhase.Title_Fade;
	}

	//--------------------------------------------------------------
	private void Update ( )
	//--------------------------------------------------------------
	{
		// This runs before the isRun check, so the test labels are filled on every frame even
		// while the phase is not running.
		if ( Glocalization.instance.spec.isTestNetwork )
		{
		    // for test module
			testModule[0].text = CRSystem.instance.networkUrl;
			testModule[1].text = CRSystem.instance.networkUrl_ssl;
			testModule[2].text = CRSystem.instance.boostUrl;
		}

		if (isRun == false)
		{
			return;
		}

		// The flag is cleared before the coroutine starts, so each completed login begins the
		// lobby transition only once.
		if ( LoginManager.instance.isCompletedLogin ) 
		{
			LoginManager.instance.isCompletedLogin = false;
			StartCoroutine( MoveLobbySceneProcess() );
		}

		switch (mPhase)
		{
			case ePhase.Title_Fade:
			{
				if ( fade.isEnded == true )
				{
					DestroyImmediate(fade.gameObject);
					fade = null;
					mPhase = ePhase.Title_Anim;
					titleAnimSeq.Play();
				}
				break;
			}

			case ePhase.Title_Anim:
			{
				// After the subtitle animation ends, Init is called on every frame spent in this
				// state. Each flag is reset when it is seen, so a finished check shows the gauge
				// once and a finished patch moves on to Title_ContentsDown.
				if (titleAnimSeq.isEndTitleAnimation())
				{
					AssetBundleManager.instance.Init();
					if ( AssetBundleManager.instance.isCompleteCheckingAsset )
					{
						AssetBundleManager.instance.isCompleteCheckingAsset = false;
						NGUITools.SetActive( contentsGauge.gameObject, true );
						contentsGauge.initContentsGauge();
					}
					else if ( AssetBundleManager.instance.isCompletePatchResource )
					{
						AssetBundleManager.instance.isCompletePatchResource = false;
						NGUITools.SetActive( contentsGauge.gameObject, false );
						mPhase = ePhase.Title_ContentsDown;
					}
				}
				break;
			}

			case ePhase.Title_ContentsDown:
			{
				// The login flow starts only after the legacy title animation has stopped playing.
				if (titleAnimSeq.animation.isPlaying == false)
				{
					mPhase = ePhase.Title_MainInteractionProcess;
					ModeSelectPageProcess( );
				}
				break;
			}
		}
	}

	// --------------------------------------------------------------------------
	protected void _SetVisibleSocialAndGuestPlayButton( bool visible )
	// --------------------------------------------------------------------------
	{
		NNUtil.SetActive(m_GuestPlayButton.gameObject, visible);
		NNUtil.SetActive(m_SocialPlayButton.gameObject, visible);
	}

	// --------------------------------------------------------------------------
	private void ModeSelectPageProcess ( )
	// --------------------------------------------------------------------------
	{
		OnClickSocialPlay( );
		copyrightLabel.RunPhase();
	}

	// --------------------------------------------------------------------------
	private void OnClickSocialPlay( )
	// --------------------------------------------------------------------------
	{
		// The play buttons stay hidden while the service, notice and login steps run;
		// SocialLoginProcess shows them again if login fails.
		_SetVisibleSocialAndGuestPlayButton( false );
		StartCoroutine(SocialPlayModeMainProcess());
	}

	// --------------------------------------------------------------------------
	private void OnClickGuestPlay( )
	// --------------------------------------------------------------------------
	{
		// Only the day of the month is stored and compared. A stored 14 with today being the 15th
		// resets the count to 0, while a stored 14 on the 14th keeps it.
		int savePlayDayNum = GamePrefs.instance.guestLastPlayDay;
		DateTime DtToday = System.DateTime.Now;
		if (savePlayDayNum != DtToday.Date.Day)
		{
			GamePrefs.instance.guestLastPlayDay = DtToday.Date.Day;
			GamePrefs.instance.guestPlayCount = 0;   
		}
		int currPlayed = GamePrefs.instance.guestPlayCount;
		// With allowGuestPlayCount 3 and 3 plays today, the fail popup opens; with 1 play, the
		// OK/Cancel message gets 3 - 1 = 2. The count itself only rises in OnGuestPlayOk.
		if (currPlayed >= Glocalization.instance.spec.allowGuestPlayCount )
		{
			string maxMsg = string.Format(Localization.instance.Get("GuestLogin_PlayMax"), Glocalization.instance.spec.allowGuestPlayCount - currPlayed);
			// The popup receives this object and the callback name as a string, so renaming
			// OnGuestPlayFail means changing this string too.
			PopUp.Create(PopUp.eStyle.Done, this.gameObject, "OnGuestPlayFail", "", maxMsg);
		}
		else
		{
			if (Glocalization.instance.spec.isDebugLog == true)
				Debug.Log("GuestPlayCount = " + currPlayed);
			GamePrefs.instance.guestPlayCount = currPlayed;
			string msg = string.Format(Localization.instance.Get("GuestLoginMessage"), Glocalization.instance.spec.allowGuestPlayCount- currPlayed);

			// OnGuestPlayOk is named here as a string, so it must keep this exact name.
			PopUp.Create( PopUp.eStyle.OkCancel, this.gameObject, "OnGuestPlayOk", "", msg );
		}
	}

	// --------------------------------------------------------------------------
	private IEnumerator SocialPlayModeMainProcess()
	// --------------------------------------------------------------------------
	{
		// The loop runs at most once; break is used as an early exit when a step fails.
		while( true )
		{
			ResponseResult stepResult = new ResponseResult();
			// Each step writes its outcome into a fresh ResponseResult. A failed step has already
			// opened its own reboot popup or quit path, so the chain only stops here.
			yield return StartCoroutine( CheckService(stepResult) );
			if ( stepResult.isSuccess == false )
				break;

			stepResult = new ResponseResult();
			yield return StartCoroutine( ReciveNotice(stepResult) );
			if ( stepResult.isSuccess == false )
				break;

			yield return StartCoroutine( MainBannerAndNotice() );
			SetNoticeNextStep();
		
			// This coroutine is started but not awaited, so login carries on by itself after the
			// banner and notice are done.
			StartCoroutine( SocialInitializeProcess() );

			break;
		}
	}

	// --------------------------------------------------------------------------
	private IEnumerator ShowNotice( )
	// --------------------------------------------------------------------------
	{
		if ( Glocalization.instance.spec.isDebugLog )
			Debug.Log( "Update Popup" );

		// The receiver's handle is passed to the async call, and the coroutine waits on
		// WaitForRecive; the receiver is destroyed after its result is read, and success is only
		// logged.
		ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
		DraveLioervice.instance.ShowNotice( Reciver.responseHandle );
		yield return StartCoroutine( Reciver.WaitForRecive() );
		ResponseResult result = Reciver.result;
		Reciver.DestroyInstance();

		if ( result.isSuccess )
		{
			if ( Glocalization.instance.spec.isDebugLog )
				Debug.Log( "ShowNotice is Success" );
		}
	}

	// --------------------------------------------------------------------------
	private IEnumerator SocialInitializeProcess()
	// --------------------------------------------------------------------------
	{
		// A successful Initialize that reports SessionIsNotProper goes to the user input path, as
		// an outright failure does; any other success goes straight to loading social data.
		string stringCode = SocialPlatformDefines.eStringCode.Social_WaitLogin.ToString( );
		Loading.Create( stringCode );
		ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
		SocialPlatform.instance.Initialize( Reciver.responseHandle ); 
		yield return StartCoroutine( Reciver.WaitForRecive() );

		ResponseResult result = Reciver.result;
		Reciver.DestroyInstance();
		// The loading indicator is released before branching, so the next step can create its own.
		Loading.ReleaseObject();

		if ( result.isSuccess )
		{
			var resultData = result.GetResultData<SocialPlatformResponseResult.Initialize>( );
			if ( resultData.successType == SocialPlatformResponseResult.Initialize.eSuccessType.SessionIsNotProper )
			{
				UserInputLoginProcess( );
			}
			else
			{
				// 로그인 성공
				SocialDataLoadingProcess( );
			}
		}
		else
		{
			// 로그인 실패 ////////
			UserInputLoginProcess( );
		}
	}

	// --------------------------------------------------------------------------
	protected void UserInputLoginProcess( )
	// --------------------------------------------------------------------------
	{
		// With the terms process enabled, login waits until AcceptTermsResultHandle reports Done.
		if( Glocalization.instance.system.enableAgreementTermsProcess )
		{
			DoProcessAcceptTerms();
		}
		else
		{
			StartCoroutine(SocialLoginProcess());
		}
	}

	// --------------------------------------------------------------------------
	private IEnumerator SocialLoginProcess( )
	// --------------------------------------------------------------------------
	{
		NGUITools.SetActive( m_SocialLoginButton.gameObject, false );
		string stringCode = SocialPlatformDefines.eStringCode.Social_WaitLogin.ToString( );
		Loading.Create( stringCode );
		ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
		SocialPlatform.instance.Login( Reciver.responseHandle ); 
		yield return StartCoroutine( Reciver.WaitForRecive() );
		
		ResponseResult result = Reciver.result;
		Reciver.DestroyInstance();
		Loading.ReleaseObject();
		
		if ( result.isSuccess )
		{
			SocialDataLoadingProcess( );
		}
		else
		{
			// After a failed login the social play button is shown again; the guest button only
			// appears when guest mode is enabled and HTTP reports no login.
			NGUITools.SetActive(m_SocialPlayButton.gameObject, true);
			if (Glocalization.instance.spec.enableGuestMode && !HTTP.instance.isLogin)
			{
				NNUtil.SetActive(m_GuestPlayButton.gameObject, true);
			}
			else
			{
				NNUtil.SetActive(m_GuestPlayButton.gameObject, false);
			}
		}
	}
	
	// --------------------------------------------------------------------------
	private void SocialDataLoadingProcess( )
	// --------------------------------------------------------------------------
	{
		// Starts the LoginManager social login and shows the touch prompt. The move to the lobby
		// comes later, when LoginManager sets the isCompletedLogin flag that Update polls.
		LoginManager.instance.SocialLogin();
		_SetUserLoginInputPage( true );
	}

	// --------------------------------------------------------------------------
	private void ServerLoginProcess( )
	// --------------------------------------------------------------------------
	{
		// With isLogin false, the social login button is shown, and also the guest button when
		// guest mode is on and HTTP is not logged in.
		LoginManager.instance.GameServerLogin();
		_SetUserLoginInputPage( false );
	}
	
	// --------------------------------------------------------------------------
	private void OnClickSocialLoginButton( )
	// --------------------------------------------------------------------------
	{
		// Reached by the screen tap after login: it starts billing platform initialization and
		// hides all three login buttons.
		LoginManager.instance.BillingPlatformInitialize();
		_SetVisibleSocialAndGuestPlayButton( false );
		NNUtil.SetActive( m_SocialLoginButton.gameObject, false );
	}

//------------------------------Social Platform 관련 Callback------------------------------ 
	
	// --------------------------------------------------------------------------
	private IEnumerator SocialDataLoading_GetUserInfo( ResponseResult stepResult )
	// --------------------------------------------------------------------------
	{
		// The three SocialDataLoading coroutines share one pattern: show a loading text, wait on
		// the platform call, then mark stepResult; a failure also opens the reboot popup.
		string stringCode = SocialPlatformDefines.eStringCode.Social_WaitGetUserInfo.ToString( );
		Loading.Create( stringCode );
		
		ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
		SocialPlatform.instance.GetUserInfo( Reciver.responseHandle );
		yield return StartCoroutine( Reciver.WaitForRecive() );
		
		ResponseResult result = Reciver.result;
		Reciver.DestroyInstance();
		Loading.ReleaseObject();
		if ( result.isSuccess )
		{
			stepResult.InitSuccess( );
		}
		else
		{
			RebootApplication( );
			stepResult.InitFail( "");
		}
	}

	// --------------------------------------------------------------------------
	private IEnumerator SocialDataLoading_GetAppFriendsInfo( ResponseResult stepResult )
	// --------------------------------------------------------------------------
	{
		string stringCode = SocialPlatformDefines.eStringCode.Social_WaitFriendsInfo.ToString( );
		Loading.Create( stringCode );

		ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
		SocialPlatform.instance.GetAppFriends( Reciver.responseHandle);
		yield return StartCoroutine( Reciver.WaitForRecive() );
		
		ResponseResult result = Reciver.result;
		Reciver.DestroyInstance();
		Loading.ReleaseObject();
		if (result.isSuccess)
		{
			stepResult.InitSuccess();
		}
		else
		{
			RebootApplication();
			stepResult.InitFail("");
		}
	}

	// --------------------------------------------------------------------------
	private IEnumerator SocialDataLoading_GetNoneAppFriendsInfo( ResponseResult stepResult )
	// --------------------------------------------------------------------------
	{
		string stringCode = SocialPlatformDefines.eStringCode.Social_WaitFriendsInfo.ToString( );
		Loading.Create( stringCode );

		ResponseSyncReciver Reciver = ResponseSyncReciver.MakeInstance();
		SocialPlatform.instance.GetNoneAppFriends( Reciver.responseHandle );
		yield return StartCoroutine( Reciver.WaitForRecive() );

		ResponseResult result = Reciver.result;
		Reciver.DestroyInstance();
		Loading.ReleaseObject();
		if (result.isSuccess)
		{
			stepResult.InitSuccess();
		}
		else
		{
			RebootApplication();
			stepResult.InitFail("");
		}
	}
	
	// -------------------------------------------------------------------------- 
	private void SetNoticeNextStep( )
	// -------------------------------------------------------------------------- 
	{
		// The title banner is shown only when the system settings enable it; later steps hide it
		// again under the same check.
		if( Glocalization.instance.system.enableTitleADBanner )
		{
			DraveLioervice.instance.ShowBanner();
		}

		// Reveals the version label that Start made transparent.
		version.alpha = 1f;
	}
	// --------------------------------------------------------------------------
	private IEnumerator WaitForScreenTouch( )
	// --------------------------------------------------------------------------
	{
		// The selection is cleared first, so only a selection of this object made after this point
		// ends the wait.
		UICamera.selectedObject = null;
		while (!(UICamera.selectedObject == this.gameObject))
		{
			yield return null;
		}

		NGUITools.SetActive(touchScreen, false);
		OnClickSocialLoginButton();
		yield break;
	}

	// --------------------------------------------------------------------------
	protected void _SetUserLoginInputPage( bool isLogin )
	// --------------------------------------------------------------------------
	{
		if ( isLogin )
		{
			NGUITools.SetActive( m_SocialLoginButton.gameObject, false );

			NGUITools.SetActive(m_SocialPlayButton.gameObject, false);
			NNUtil.SetActive(m_GuestPlayButton.gameObject, false);
			NGUITools.SetActive(touchScreen, true);

			// The touch prompt stays up until WaitForScreenTouch sees this object selected.
			StartCoroutine(preprocessorScreenTouch());
		}

		else
		{
			NGUITools.SetActive( m_SocialLoginButton.gameObject, true );

			if (Glocalization.instance.spec.enableGuestMode && !HTTP.instance.isLogin)
			{
				NNUtil.SetActive(m_GuestPlayButton.gameObject, true);
			}
		}
	}
    #region coroutine
    IEnumerator preprocessorScreenTouch()
    {
        yield return StartCoroutine(WaitForScreenTouch());
    }
    #endregion

    /// <summary>
    /// 공지사항 메시지 수신
    /// </summary>
    /// <param name="stepResult">공지사항 메시지 수신 결과 </param>
    /// <returns></returns>
    private IEnumerator ReciveNotice( ResponseResult stepResult )
	{
		Loading.Create( "Notice" );		// 수신중입니다
		// The command is dispatched synchronously within this coroutine and destroyed after its
		// responseResult is read.
		ODNoticeCommand command = OANetCommand.MakeInstance<ODNoticeCommand>();
		command.Init();
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync(command) );
		ResponseResult result = command.responseResult;
		command.DestroyInstance();
		Loading.ReleaseObject();
		if ( result.isSuccess )
		{
			stepResult.InitSuccess();
		}
		else
		{
			// 실패했을 경우는 재부팅 시킴 
			stepResult.InitFail("");	// 수신오류
			RebootApplication();
		}
	}

	/// <summary>
	/// 메인배너, 공지 URL이 있을 경우 WebView를 호출하여 웹페이지를 띄워준다.
	/// 쌓인 이벤트가 있을 경우 이벤트 팝업을 띄워준다.
	/// </summary>
	/// <returns></returns>
	private IEnumerator MainBannerAndNotice()
	{
		// The check-notice packet is read once here; the banner URL and the notice text both come
		// from it.
		HTTP_CheckNotice packetCheckNotice = (HTTP_CheckNotice)HTTP_Recv.instance.GetRecvData("HTTP_CheckNotice");
		while (true)
		{
			// The loop waits one frame before checking and always breaks after a single pass.
			yield return null;
			if ( this._HasMainBannerURL() ) 
			{
				ResponseSyncReciver reciver = ResponseSyncReciver.MakeInstance();
				{
					// Waits until the banner page answers on its handle before the notice popup
					// step runs.
					noticeUrl.Show( reciver.responseHandle, packetCheckNotice.noticeUrl, "TitleMainBanner");
					yield return StartCoroutine(reciver.WaitForRecive());
				}
				ResponseResult result = reciver.result;
				reciver.DestroyInstance();
			}
			
			if ( this._HasNoticeURL() ) 
			{
				yield return StartCoroutine( this._WaitForNoticePopup() );
			}
			break;
		}
	}
	/// <summary>
	/// 공지사항 팝업을 띄우고 확인 버튼이 눌러지기를 대기한다.
	/// </summary>
	/// <returns>네트워크 응답</returns>
	private IEnumerator _WaitForNoticePopup()
	{
		m_IsNoticeAlertOk = false;
		// With no notice text, _ShowNotice calls _NoticeAlertOk at once, so the loop below ends
		// after one frame.
		this._ShowNotice();
		while ( true ) 
		{
			yield return null;
			if ( m_IsNoticeAlertOk ) 
			{
				break;
			}
		}
	}
	/// <summary>
	///  _ShowNotice
	/// </summary>
	/// <returns></returns>
	public bool _ShowNotice()
	{
		HTTP_CheckNotice checkNotice = (HTTP_CheckNotice)HTTP_Recv.instance.GetRecvData("HTTP_CheckNotice");
		
		if( checkNotice != null && !string.IsNullOrEmpty(checkNotice.notice))
		{
			string noticeTitle = Localization.instance.Get("NoticeTitle");
			string okMsg = Localization.instance.Get("Ok");
			
			if ( Glocalization.instance.spec.isDebugLog )
				Debug.Log( "noticeTitle : " + noticeTitle);
			if ( Glocalization.instance.spec.isDebugLog )
				Debug.Log( "checkNotice.notice : " + checkNotice.notice );
			if ( Glocalization.instance.spec.isDebugLog )
				Debug.Log( "okMsg : " + okMsg );
			if ( Glocalization.instance.spec.isDebugLog )
				Debug.Log( "gameObject.name : " + gameObject.name);
			
			// For both of its buttons, the dialog gets this object's name and the callback name
			// _NoticeAlertOk as strings.
			OSPlatformData.SystemAlertDialogData data = OSPlatformFactory.CreateSystemAlertDialog( noticeTitle, checkNotice.notice, okMsg, this.gameObject.name, "_NoticeAlertOk", "", this.gameObject.name, "_NoticeAlertOk" );
			OSPlatform.instance.SystemAlertDialog( data );
		}
		else
		{
			this._NoticeAlertOk();
		}
		// Returns true whichever branch ran.
		return true;
	}

	private void _NoticeAlertOk()
	{
		m_IsNoticeAlertOk = true;
	}

	/// <summary>
	/// True only when noticeUrl is neither null nor empty; this decides whether the banner page
	/// opens.
	/// </summary>
	public bool _HasMainBannerURL()
	{
		HTTP_CheckNotice checkNotice = (HTTP_CheckNotice)HTTP_Recv.instance.GetRecvData("HTTP_CheckNotice");
		if ( checkNotice.noticeUrl == null )
		{
			return false;
		}
		if ( checkNotice.noticeUrl.Length == 0 )
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// True only when the notice text is neither null nor empty; this decides whether the notice
	/// popup step runs.
	/// </summary>
	public bool _HasNoticeURL()
	{
		HTTP_CheckNotice checkNotice = (HTTP_CheckNotice)HTTP_Recv.instance.GetRecvData("HTTP_CheckNotice");
		if ( checkNotice.notice == null )
		{
			return false;
		}
		if ( checkNotice.notice.Length == 0 )
		{
			return false;
		}
		return true;
	}

	//약관처리
	private void DoProcessAcceptTerms()
	{
		if ( Glocalization.instance.spec.isDebugLog )
			UnityEngine.Debug.Log("Start ProcessAcceptTerms");
		
		ViewTerm();
	}

	private void ViewTerm()
	{
		// The dialog answers through m_AcceptTermsResponse, and the title banner is hidden while
		// it is open.
		m_AcceptTermsDialog.Show(m_AcceptTermsResponse);
		
		if( Glocalization.instance.system.enableTitleADBanner )
		{
		DraveLioervice.instance.HideBanner();
	}
	}

	//약관처리 응답
	protected void AcceptTermsResultHandle(PopupResult Result)
	{
		// Done continues to the platform login; any other result asks the OS platform to restart.
		if(Result.resultType == PopupResult.eResultType.Done)
		{
			StartCoroutine(SocialLoginProcess());
		}
		else
		{
			OSPlatform.instance.OnRequestRestart( "" );
		}
	}

	// --------------------------------------------------------------------------
	private IEnumerator CheckService(ResponseResult stepResult)
	// --------------------------------------------------------------------------
	{
		NetQuery.CheckService query = new NetQuery.CheckService();
		query.Build();
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		Loading.Create("Check Service");			// 수신중입니다
		// Waits for the CheckService query to finish; its errorCode picks the failure branch
		// below.
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, false));
		Loading.ReleaseObject();

		if (dispatcherResult.isSuccess)
		{
			stepResult.InitSuccess();
		}
		else
		{
			if (Glocalization.instance.spec.isDebugLog)
				Debug.Log(dispatcherResult.errorCode);


			// Error codes other than these two mark the step as failed and show the reboot popup.
			if (dispatcherResult.errorCode == "SVC_9001")
			{
				ResponseSyncReciver reciver = ResponseSyncReciver.MakeInstance();
				PopUp.CreateByHandle(PopUp.eStyle.Done, reciver.responseHandle, "QuitOk", "", dispatcherResult.errorCode);
				yield return StartCoroutine(reciver.WaitForRecive());
				stepResult.InitFail("");
				RebootApplication();
			}
			else if (dispatcherResult.errorCode == "SVC_9002")
			{
				ResponseSyncReciver reciver = ResponseSyncReciver.MakeInstance();
				PopUp.CreateByHandle(PopUp.eStyle.Done, reciver.responseHandle, "Ok", "", dispatcherResult.errorCode);
				yield return StartCoroutine(reciver.WaitForRecive());
				reciver.DestroyInstance();
				stepResult.InitFail("");
				UnityEngine.Application.OpenURL(Glocalization.instance.address.marketURL);
				OSPlatform.instance.QuitApplication();
			}
			else
			{
				stepResult.InitFail("");
				RebootApplication();
			}
		}
	}

	/// <summary>
	/// 게스트로 플레이시 팝업 승인 했을때
	/// </summary>
	private void OnGuestPlayOk()
	{
		// The daily guest count rises only once the player accepts. The game is then set to the
		// normal level with a fixed car, map step 0 and the guest flag.
		GamePrefs.instance.guestPlayCount++;
		if( Glocalization.instance.system.enableTitleADBanner )
		{
			DraveLioervice.instance.HideBanner();
		}
		CRSystem.instance.playLevel = CRSystem.ePlayLevel.Normal;
		CRSystem.instance.mode = CRSystem.eMode.Game;
		CRSystem.instance.recentCarName = "AVEO";
		Player.instance.mapStep = 0;
		CRSystem.instance.isGuestLogin = true;
		NGUITools.SetActive(m_GuestPlayButton.gameObject, false);

		GameObject popupObject = GameObject.FindGameObjectWithTag("Popup");
		// OnFinishFadeEffect is named as a string callback for this loading fade, so it must keep
		// that name.
		FadeEffect.ShotLoading(popupObject, this.gameObject, "OnFinishFadeEffect", Color.black, 0.0f, 1f, 0.5f, true);
		// The race's map and car bundles are reserved here, as the lobby's start button does.
		StartCoroutine(AssetBundleManager.instance.ReserveLoadResourceToGame((MapDataBase.MapType)CRSystem.instance.playLevel));
	}

	/// <summary>
	/// The guest's fade has ended: the race loads once its reserved bundles are loaded.
	/// </summary>
	private IEnumerator OnFinishFadeEffect()
	{
		// The race scene loads only after AssetBundleManager reports that loading is complete;
		// until then the check repeats every frame.
		while (!AssetBundleManager.instance.isCompleteLoading)
		{
			yield return null;
		}
		Application.LoadLevelAsync("Game");
	}

	/// <summary>
	/// 게스트로 플레이 횟수 초과시
	/// </summary>
	private void OnGuestPlayFail()
	{
		if ( Glocalization.instance.spec.isDebugLog )
			Debug.Log("////////////////////////////guestPlayNum <0  ");

		// Hides the guest button once the daily limit has been reached.
		NGUITools.SetActive(m_GuestPlayButton.gameObject, false);
	}

	private void QuitApplication()
	{
		// Hides the banner without checking enableTitleADBanner, unlike the other hide calls in
		// this class.
		DraveLioervice.instance.HideBanner();
		OSPlatform.instance.QuitApplication();
	}

	private void RebootApplication( )
	{
		// Every failed step in the title flow ends here: the banner is hidden and the reboot popup
		// opens.
		DraveLioervice.instance.HideBanner();
		RebootApplicationPopup.Create();
	}

	// --------------------------------------------------------------------------
	private IEnumerator MoveLobbySceneProcess( )
	// --------------------------------------------------------------------------
	{
		copyrightLabel.NextPhase();
		version.alpha = 0f;
		// The UI selection is cleared, so the tap that ended WaitForScreenTouch leaves nothing
		// selected.
		UICamera.selectedObject = null;
		
		if( Glocalization.instance.system.enableTitleADBanner )
		{
			DraveLioervice.instance.HideBanner();
		}

		// Fades the parent object to black; the Lobby scene starts loading on the first frame the
		// fade reports that it has ended.
		FadeEffect fade = FadeEffect.Shot(transform.parent.gameObject, Color.black, 0f, 1f, 0.3f, false);
		while( true )
		{
			if ( fade.isEnded == true )
			{
				Application.LoadLevelAsync("Lobby");
				break;
			}
			yield return null;
		}
	}
	
}
