/*
 * Runs the start-up login sequence as one persistent component. The sequence covers social
 * platform data, then game server login with an optional security token check, then billing set-up
 * and a long ordered list of game server data requests. Each stage is a Unity coroutine that
 * yields on a dispatcher or a ResponseSyncReciver and writes into a shared ResponseResult, which
 * the caller checks before starting the next step. Responses go to global stores such as CRSystem,
 * PlayerDataBase and EventDataBase. Most failures show the reboot popup, while ban and withdrawal
 * popups receive this GameObject and names of its methods; isCompletedLogin turns true only after
 * the whole data chain passes.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class LoginManager : MonoBehaviour {
	///////////////////////////////////////////////////////////////////////////
	// singleton

	static private LoginManager		m_Instance		= null;
	/// <summary>
	/// Lazily creates the manager the first time it is read, by instantiating the
	/// "System/LoginManager" prefab from Resources and taking its LoginManager component. Later
	/// reads return the cached component, so every caller shares one instance.
	/// </summary>
	static public LoginManager instance {
		get {
			if (m_Instance == null) {
				GameObject	newLoginManager	= UnityEngine.Object.Instantiate(Resources.Load("System/LoginManager")) as GameObject;
				// Keeps the instantiated object alive across scene loads, so coroutines started
				// here continue while scenes change and the cached m_Instance stays valid.
				UnityEngine.Object.DontDestroyOnLoad(newLoginManager);
				m_Instance	= newLoginManager.GetComponent<LoginManager>();				
			}

			return m_Instance;
		}
	}


	///////////////////////////////////////////////////////////////////////////

	public	bool	isDirectLogin		= false;
	/// <summary>
	/// Set to true only at the very end of GameServerDataLoadingProcess, after every required step
	/// has passed. Nothing in this class sets it back to false.
	/// </summary>
	public	bool	isCompletedLogin	= false;


	///////////////////////////////////////////////////////////////////////////

	protected	ResponseHandle.Handle		m_SocialResponse_Logout;

	///////////////////////////////////////////////////////////////////////////
	// Function

	void Awake() {
		// Builds the logout callback once, so UnRegisterPopUpOk can hand the same delegate to
		// SocialPlatform.Logout each time it runs.
		m_SocialResponse_Logout	= new ResponseHandle.Handle(this.SocialPlatformHandle_Logout);
	}

	/// <summary>
	/// Completes the logout started by UnRegisterPopUpOk: it removes the loading indicator and,
	/// only when the logout succeeded, restarts the application through OSPlatform; a failed logout
	/// leaves the app where it is.
	/// </summary>
	private void SocialPlatformHandle_Logout(ResponseResult result) {
		Loading.ReleaseObject();

		if (result.isSuccess == true) {
			OSPlatform.instance.RebootApplication();
		}
	}

	// >> SocialPlatformDatabase
	public void SocialLogin() {
		// Entry point for the social path. It runs the social data steps and then, from inside
		// that coroutine, the game server login.
		StartCoroutine(SocialDataLoadingProcess());
	}

	/// <summary>
	/// The while(true) with a break at the end is a breakable block, so its body runs at most once.
	/// A step that fails sets stepResult to failure, has already shown the reboot popup, and causes
	/// the remaining social steps to be skipped. A single ResponseResult is reused by all steps, so
	/// each step must write success or failure before its check.
	/// </summary>
	protected IEnumerator SocialDataLoadingProcess() {
		while(true) {
			ResponseResult	stepResult	= new ResponseResult();

			yield return StartCoroutine(SocialDataLoading_GetUserInfo(stepResult));
			if (stepResult.isSuccess == false) break;

			yield return StartCoroutine(SocialDataLoading_GetAppFriendsInfo(stepResult));
			if (stepResult.isSuccess == false) break;

			// Friends who do not use the app are fetched only when the phone book mode is off.
			// With usingPoneBookBase true the block ends after the app friends step.
			if (Glocalization.instance.system.usingPoneBookBase == false) {
				yield return StartCoroutine(SocialDataLoading_GetNoneAppFriendsInfo(stepResult));
				if (stepResult.isSuccess == false) break;
			}

			break;
		}

		// This line sits after the block, so the game server login is started whether the social
		// steps all passed or one of them broke out early with a failure.
		StartCoroutine(GameServerLoginProcess());
	}


	// >> SocialPlatformDatabase_GetUserInfo
	protected IEnumerator SocialDataLoading_GetUserInfo(ResponseResult stepResult) {
		// The enum name is turned into a string and used as the loading indicator key for this
		// wait.
		string	stringCode	= SocialPlatformDefines.eStringCode.Social_WaitGetUserInfo.ToString();
		Loading.Create(stringCode);

		// This shows the receiver pattern used throughout the file. A receiver object is created,
		// its handle is passed to the platform call, the coroutine yields until the handle fires,
		// the result is read, and the receiver is destroyed. The result must be copied before
		// DestroyInstance.
		ResponseSyncReciver	Reciver	= ResponseSyncReciver.MakeInstance();
		SocialPlatform.instance.GetUserInfo(Reciver.responseHandle);
		yield return StartCoroutine(Reciver.WaitForRecive());
		ResponseResult	result	= Reciver.result;
		Reciver.DestroyInstance();

		Loading.ReleaseObject();
		// Converts the platform result into the step result the caller checks. On failure the
		// reboot popup is shown first and the failure is recorded so SocialDataLoadingProcess
		// stops.
		if (result.isSuccess == true) {
			stepResult.InitSuccess();
		} else {
			RebootApplication();
			stepResult.InitFail(string.Empty);
		}
	}

	// >> SocialPlatformDatabase_GetAppFriendsInfo
	protected IEnumerator SocialDataLoading_GetAppFriendsInfo(ResponseResult stepResult) {
		// Uses the same wait key as the non-app friends step, so both friend requests show the
		// same loading text.
		string	stringCode	= SocialPlatformDefines.eStringCode.Social_WaitFriendsInfo.ToString();
		Loading.Create(stringCode);

		ResponseSyncReciver	Reciver	= ResponseSyncReciver.MakeInstance();
		SocialPlatform.instance.GetAppFriends(Reciver.responseHandle);
		yield return StartCoroutine(Reciver.WaitForRecive());
		ResponseResult	result	= Reciver.result;
		Reciver.DestroyInstance();

		Loading.ReleaseObject();
		if (result.isSuccess == true) {
			stepResult.InitSuccess();
		} else {
			RebootApplication();
			stepResult.InitFail(string.Empty);
		}
	}

	// >> SocialPlatformDatabase_NoneAppFriendsInfo
	protected IEnumerator SocialDataLoading_GetNoneAppFriendsInfo(ResponseResult stepResult) {
		// Runs only when phone book mode is off. Otherwise it follows the same create, wait,
		// destroy and report sequence as the other social steps.
		string	stringCode	= SocialPlatformDefines.eStringCode.Social_WaitFriendsInfo.ToString();
		Loading.Create(stringCode);

		ResponseSyncReciver	Reciver	= ResponseSyncReciver.MakeInstance();
		SocialPlatform.instance.GetNoneAppFriends(Reciver.responseHandle);
		yield return StartCoroutine(Reciver.WaitForRecive());
		ResponseResult	result	= Reciver.result;
		Reciver.DestroyInstance();

		Loading.ReleaseObject();
		if (result.isSuccess == true) {
			stepResult.InitSuccess();
		} else {
			RebootApplication();
			stepResult.InitFail(string.Empty);
		}
	}

	/// <summary>
	/// Public restart of the game server login. CancelWithDrawalProcess calls it after a withdrawal
	/// is cancelled, so the whole login is tried again.
	/// </summary>
	public void GameServerLogin() {
		StartCoroutine(GameServerLoginProcess());
	}

	/// <summary>
	/// Runs at most once because of the breakable while block. HTTP.instance.isLogin stays false
	/// for the whole request and is set true only after a successful response. When the security
	/// check is on, the flag is dropped again during that check and raised after it. Both the
	/// failure path and the success path end by opening the webview.
	/// </summary>
	protected IEnumerator GameServerLoginProcess() {
		while(true) {
			HTTP.instance.isLogin	= false;

			NetQuery.Login	query	= new NetQuery.Login();

			SocialPlatformData.SocialPlatformUserData	socialUserData	= SocialPlatformDataBase.instance.userData;
			// The login query combines the game server user ID from the social data, the social
			// access token, the client ID, and the channel code from the localisation settings.
			// The trailing true is passed through to Build as given.
			query.Build(
				socialUserData.gameServerUserID,
				SocialPlatform.instance.GetAssessToken(),
				SocialPlatform.instance.GetClientID(),
				Glocalization.instance.server.channeldCode,
				true
			);
			NetDispatcherResult	dispatcherResult	= new NetDispatcherResult();
			Loading.Create("GameServerLoginProcess");
			yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult, false));
			Loading.ReleaseObject();
			// On failure the error packet is still read from the dispatcher result and passed to
			// _GameServerLoginFail for the popup. The webview coroutine is then started as well,
			// so it runs alongside whatever popup that method opened.
			if (dispatcherResult.isSuccess == false) {
				NetRecive.Login	failRecivePacket	= dispatcherResult.GetReciveData<NetRecive.Login>();
				_GameServerLoginFail(failRecivePacket);
				StartCoroutine(Webview(true));
				break;
			}

			HTTP.instance.isLogin	= true;
			
			NetRecive.Login	reciveData	= dispatcherResult.GetReciveData<NetRecive.Login>();
			// The login data is stored twice: once by the packet itself and once in CRSystem,
			// which later steps read.
			reciveData.SetLoginInfo();
			CRSystem.instance.SetLoginInfo(reciveData);

			// A non-empty presentTypeCD is forwarded to the event store with a first argument of
			// 0. An empty string skips the call.
			if (string.Compare(reciveData.presentTypeCD, string.Empty) != 0) {
				EventDataBase.instance.UpdatPushEquipmentGotyaData(0, reciveData.presentTypeCD);
			}

			// The security step runs when the isNotDraveLioecurity flag is false. It exchanges the
			// stored preSecurityToken for a post token through SecurityInit and sends it in a
			// Verifytoken query.
			if (Glocalization.instance.spec.isNotDraveLioecurity == false) {
				// 시큐리티
				HTTP.instance.isLogin	= false;
				if (Glocalization.instance.spec.isTestLog == true) {
					Debug.Log("step0 dravelioervice =" + HTTP.instance.accountSeq);
				}
				
				// preSecurityToken is converted with ToString before SecurityInit. The test log
				// only reports whether a token came back, never its value.
				string	postSecurityToken	= DraveLioervice.instance.SecurityInit(HTTP.instance.preSecurityToken.ToString());
				if (Glocalization.instance.spec.isTestLog == true) {
					Debug.Log("step1 dravelioervice =" + (string.IsNullOrEmpty(postSecurityToken) ? "empty" : "received"));
				}

				NetQuery.Verifytoken	verifytokenQuery	= new NetQuery.Verifytoken();
				verifytokenQuery.Build(postSecurityToken);

				// A fresh dispatcher result is used here, so the verification outcome is not mixed
				// with the earlier login response.
				dispatcherResult						= new NetDispatcherResult();
				yield return StartCoroutine(NetDispatcher.instance.DispatchSync(verifytokenQuery, dispatcherResult, false));

				if (dispatcherResult.isSuccess == true) {
					if (Glocalization.instance.spec.isTestLog == true) {
						Debug.Log("DraveLioecurity Process isSuccess");
					}
					
					NetRecive.Verifytoken	verifytokenReciveData	= dispatcherResult.GetReciveData<NetRecive.Verifytoken>();
					verifytokenReciveData.SetVerifytoken();
				} else {
					if (Glocalization.instance.spec.isTestLog == true) {
						Debug.Log("DraveLioecurity Process fail");
					}
					
					// A failed verification only opens a Done popup that names QuitApplication on
					// this GameObject. The coroutine itself does not stop, and the lines below
					// still set isLogin back to true.
					PopUp.Create(PopUp.eStyle.Done, this.gameObject, "QuitApplication", string.Empty, "DraveLioecurity_exit");
				}


				HTTP.instance.isLogin	= true;
			}	

			StartCoroutine(Webview(true));
			break;
		}
	}

	/// <summary>
	/// localizeKey holds the localized text for the error code, not a key. It is used directly as a
	/// format string or as the popup text. Error codes other than the two handled here lead
	/// straight to the reboot popup.
	/// </summary>
	protected void _GameServerLoginFail(NetRecive.Login packet) {
		string	localizeKey	= Localization.instance.Get(packet.errorCode);
		// Error "SVC_1001" is a ban, and packet.blockExpire is converted to a date for display.
		if (packet.errorCode == "SVC_1001") {			
			// The block expiry from the packet is converted to a DateTime for display and for the
			// year check below.
			DateTime	serverTime	= GOStatic.ConvertUtcToDateTime(packet.blockExpire);
			string		popUpString	= "";
			string	blockMessage = Localization.instance.Get("SVC_1001_1");
			// An expiry converted to year 2100 or later uses the SVC_1001_1 text, filled with only
			// the user ID. For example, an expiry in year 2150 shows no date. Any earlier expiry
			// fills the error text with the date first and the user ID second.
			if(serverTime.Year >= 2100)
			{
				popUpString	= string.Format(blockMessage, SocialPlatformDataBase.instance.userData.gameServerUserID);
			}
			else
			{
				popUpString	= string.Format(localizeKey, serverTime.ToString(), SocialPlatformDataBase.instance.userData.gameServerUserID);
			}
			
			// The two method names passed with this GameObject are QuitApplication and
			// BlockUserOpenURL. Both methods exist on this component, so renaming either requires
			// updating these strings.
			PopUp.Create(PopUp.eStyle.OkQuestion, this.gameObject, "QuitApplication", "BlockUserOpenURL", popUpString);
		} else if (packet.errorCode == "SVC_1002") {
			// Withdrawal case: the popup names CancelWithdrawalOk and UnRegisterPopUpOk on this
			// component. The packet's withdrawal fail count is reset, and the HTTP login flag is
			// raised before either follow-up request can run.
			PopUp.Create(PopUp.eStyle.YesNo, this.gameObject, "CancelWithdrawalOk", "UnRegisterPopUpOk", localizeKey.ToString());
			packet.ResetWithDrawalFailCount();
			HTTP.instance.isLogin = true;
		} else {
			RebootApplication();
		}
	}

	/// <summary>
	/// Called by name from the withdrawal popup. It logs out of the social platform, and
	/// SocialPlatformHandle_Logout restarts the app if that succeeds.
	/// </summary>
	protected void UnRegisterPopUpOk() {
		SocialPlatform.instance.Logout(this.m_SocialResponse_Logout);
	}

	protected void CancelWithdrawalOk() {
		// Called by name from the withdrawal popup. It runs the cancel request as a coroutine
		// because it has to wait on the network and on a second popup.
		StartCoroutine(CancelWithDrawalProcess());
	}
	
	/// <summary>
	/// On success it shows a confirmation popup bound to a receiver handle and waits until that
	/// popup answers. Only then does it restart the game server login from the beginning. A failed
	/// request shows the reboot popup and does not retry.
	/// </summary>
	protected IEnumerator CancelWithDrawalProcess() {
		NetQuery.CancelWithDrawal	query	= new NetQuery.CancelWithDrawal();
		query.Build();

		NetDispatcherResult	dispatcherResult	= new NetDispatcherResult();
		
		Loading.Create("CancelWithDrawalProcess");
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));
		Loading.ReleaseObject();

		if (dispatcherResult.isSuccess == true) {
			ResponseSyncReciver	reciver	= ResponseSyncReciver.MakeInstance();
			PopUp				pop		= PopUp.CreateByHandle(PopUp.eStyle.Done, reciver.responseHandle, "OK", string.Empty, "CompleteCancelWithDrawal");
			
			yield return StartCoroutine(reciver.WaitForRecive());
			reciver.DestroyInstance();
	
			GameServerLogin();
		} else {
			RebootApplication();
		}
	}

	/// <summary>
	/// Called by name from the ban popup. The help URL is opened only when one is configured, and
	/// the application quits in either case.
	/// </summary>
	protected void BlockUserOpenURL() {
		if (string.IsNullOrEmpty(Glocalization.instance.address.blockUserHelpURL) == false) {
			Application.OpenURL(Glocalization.instance.address.blockUserHelpURL);
		}

		OSPlatform.instance.QuitApplication();
	}

	/// <summary>
	/// Opens the webview through DraveLioervice and waits for its callback. The result is only
	/// written to the debug log and does not change any login state.
	/// </summary>
	private IEnumerator Webview(bool isFullScreen) {
		if (Glocalization.instance.spec.isDebugLog == true) { Debug.Log("Webview"); }
		
		ResponseSyncReciver	Reciver	= ResponseSyncReciver.MakeInstance();
		DraveLioervice.instance.Webview(Reciver.responseHandle, isFullScreen);
		yield return StartCoroutine(Reciver.WaitForRecive());
		ResponseResult	result	= Reciver.result;
		Reciver.DestroyInstance();
		
		if (result.isSuccess == true) {
			if (Glocalization.instance.spec.isDebugLog == true) { Debug.Log("Webview is Success"); }
		} else {
			if (Glocalization.instance.spec.isDebugLog == true) { Debug.Log("Webview is Success not"); }
		}
	}


	/// <summary>
	/// Entry point for the data half of start-up. Billing must initialise successfully before any
	/// game server data is requested.
	/// </summary>
	public void BillingPlatformInitialize() {
		StartCoroutine(BillingPlatformInitializeProcess());
	}

	/// <summary>
	/// On success it starts GameServerDataLoadingProcess. On failure it shows the reboot popup, and
	/// no game data is loaded.
	/// </summary>
	protected IEnumerator BillingPlatformInitializeProcess() {
		Loading.Create("BillingPlatformInitializeProcess");
		ResponseSyncReciver	Reciver	= ResponseSyncReciver.MakeInstance();
		// The factory builds the initialisation data for the active billing platform, and that
		// data is passed into Initialize together with the receiver handle.
		BillingPlatformData.InitializeData	initData = BillingPlatformFactory.instance.CreateInitializeData();
		BillingPlatform.instance.Initialize(Reciver.responseHandle, initData);
		yield return StartCoroutine(Reciver.WaitForRecive());
		ResponseResult	result	= Reciver.result;
		Reciver.DestroyInstance();
		Loading.ReleaseObject();

		if (result.isSuccess == true) {
			StartCoroutine(GameServerDataLoadingProcess());
		} else {
			RebootApplication();
		}
	}

	/// <summary>
	/// Runs the data steps in a fixed order inside a breakable block, with one shared
	/// ResponseResult. Any failing required step breaks out, so later steps are skipped and
	/// isCompletedLogin stays false. Flag-gated steps run only when their flag or content type is
	/// enabled. A step that leaves stepResult unwritten on success passes the check on whatever
	/// value the previous step left.
	/// </summary>
	protected IEnumerator GameServerDataLoadingProcess() {
		while(true) {
			ResponseResult	stepResult	= new ResponseResult();

			// Remaining transactions are fetched only for the BillingPlatform_DraveLio billing
			// type, and before any user data is loaded.
			if (BillingPlatform.instance is BillingPlatform_DraveLio) {
				// This step runs only when the billing instance is of type
				// BillingPlatform_DraveLio. With any other billing type the chain starts directly
				// with InitDriver.
				yield return StartCoroutine(GameServer_RavenRemainTransaction(stepResult));
				if (stepResult.isSuccess == false) break;
			}

			// >> UserInfo
			CRSystem.instance.InitDriver(); // the driver list, from the data base, once

			// Server event control runs before the user info step, so the event store is updated
			// before user data arrives.
			yield return StartCoroutine(GameServer_ServerEventControl(stepResult)); // ServerEventControl // 서버 이벤트 // 이걸로 지워질 정보 들이있음
			if (stepResult.isSuccess == false) break;

			yield return StartCoroutine(GameServer_GetUserInfo(stepResult));
			if (stepResult.isSuccess == false) break;
			// The update step compares the stored profile with the social profile, so it must run
			// after GameServer_GetUserInfo has filled PlayerDataBase.
			yield return StartCoroutine(GameServer_UpdateUserInfo(stepResult));
			if (stepResult.isSuccess == false) break;

			yield return StartCoroutine(GameServer_SkillList(stepResult));
			if (stepResult.isSuccess == false) break;

			yield return StartCoroutine(GameServer_MessageList(stepResult));
			if (stepResult.isSuccess == false) break;

			yield return StartCoroutine(GameServer_CarList(stepResult));
			if (stepResult.isSuccess == false) break;

			yield return StartCoroutine(GameServer_GetCharacterList(stepResult));
			if (stepResult.isSuccess == false) break;

			// The slot query takes its driver index from CRSystem when this line runs, which is
			// after GameServer_GetCharacterList has passed the character list to
			// CRSystem.UpdateDriverData.
			yield return StartCoroutine(_SendSlotInfo(stepResult, CRSystem.instance.GetBestDriverServerIndex()));
			if (stepResult.isSuccess == false) break;

			yield return StartCoroutine(GameServer_GetItemList(stepResult));
			if (stepResult.isSuccess == false) break;

			yield return StartCoroutine(GameServer_GetInvitationList(stepResult));
			if (stepResult.isSuccess == false) break;

			if (Glocalization.instance.spec.enableGrandPrix == true) {
				yield return StartCoroutine(GameServer_GetGrandPrixInfo(stepResult));
				if (stepResult.isSuccess == false) break;
			}

			if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.TradeCar) == true) {
				yield return StartCoroutine(GameServer_GetTradeTrophyList(stepResult));
				if (stepResult.isSuccess == false) break;
			}

			// 낙뿌 전용
			if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.DummyUserList) == true) {
				yield return StartCoroutine(GameServer_DummyUserList(stepResult));
				if (stepResult.isSuccess == false) break;
			}

			yield return StartCoroutine(GameServer_GetRankList(stepResult));
			if (stepResult.isSuccess == false) break;

			yield return StartCoroutine(GameServer_GlobalRankingInfo(stepResult));
			if (stepResult.isSuccess == false) break;

			if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.loginAttendEvent) == true) {
				// The attendance step has no stepResult and no failure check. A failed attendance
				// request is skipped, and loading continues.
				yield return StartCoroutine(GameServer_AttendEvent());
			}

			yield return StartCoroutine(GameServer_DropAlphabetEvent(stepResult));
			if (stepResult.isSuccess == false) break;

			yield return StartCoroutine(GameServer_InventoryInfo(stepResult));
			if (stepResult.isSuccess == false) break;

			if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.Big100000000Event) == true) {
				yield return StartCoroutine(GameServer_MillionPromotion(stepResult));
				if (stepResult.isSuccess == false) break;
			}

			//타임어택 모드
			if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.TimeAttackMode) == true) {
				// With time attack enabled, rankings come from the server and a failure stops
				// loading. With it disabled, the ranking store is filled by CreateEditorMode, and
				// no request is sent.
				yield return StartCoroutine(GameServer_TimeAttackRankingInfo(stepResult));
				if(stepResult.isSuccess == false) break;
			}
			else {
				TimeAttackRankingDataBase.instance.CreateEditorMode();
			}

			if (Glocalization.instance.spec.isBossMode) {
				yield return StartCoroutine(GameServer_BossInfo(stepResult));
				if(stepResult.isSuccess == false) break;
			}
			// Notice
			StartCoroutine(ShowNotice());

			// ShowNotice is started just above without being waited on, so this flag turns true
			// while the notice may still be on screen.
			isCompletedLogin = true;

			break;
		}
	}


	/// <summary>
	/// Sends the remaining-transactions query with an empty argument and an unnamed loading
	/// indicator. A failure shows the reboot popup and stops the data chain before any user data is
	/// requested.
	/// </summary>
	protected IEnumerator GameServer_RavenRemainTransaction(ResponseResult stepResult) {
		Loading.Create(string.Empty);
		NetQuery.Packet_BillingRavenRemainTransaction	query	= new NetQuery.Packet_BillingRavenRemainTransaction();
		query.Build(string.Empty);
		NetDispatcherResult	netResult	= new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
		Loading.ReleaseObject();

		if (netResult.isSuccess) {
			stepResult.InitSuccess();
		} else {
			RebootApplication();
			stepResult.InitFail(string.Empty);
		}
	}


	// =============================================
	// >> UserInfo
	// =============================================
	// >> GameServerDatabase_UserInfo
	protected IEnumerator GameServer_GetUserInfo(ResponseResult stepResult) {
		// Fetches user info and passes it to CRSystem.SetUserInfo with true. It then logs the
		// gold, tire and trophy counts as PlayerDataBase holds them after that call.
		NetQuery.UserInfo	query	= new NetQuery.UserInfo();
		query.Build();
		NetDispatcherResult	dispatcherResult	= new NetDispatcherResult();
		Loading.Create("GameServerRecvUserInfo");
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));
		Loading.ReleaseObject();

		// On success this method does not write stepResult. The check in the caller reads the
		// success left there by GameServer_ServerEventControl.
		if (dispatcherResult.isSuccess) {
			NetRecive.UserInfo	recivePacket	= dispatcherResult.GetReciveData<NetRecive.UserInfo>();
			
			CRSystem.instance.SetUserInfo(recivePacket, true);

			Generic_HTTP_Log.LogIn(PlayerDataBase.instance.goldAmount, PlayerDataBase.instance.tireCount, PlayerDataBase.instance.trophyCount);
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}


	// >> GameServerDatabase_UpdateUserInfo
	protected IEnumerator GameServer_UpdateUserInfo(ResponseResult stepResult) {
		// Breakable block that runs once. The step succeeds without any request when global
		// ranking is disabled, or when both the nickname and the profile image URL already match
		// the social profile.
		while(true) {
			if (ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.GlobalRanking) == false) {
				stepResult.InitSuccess();
				break;
			}

			SocialPlatformData.SocialPlatformUserData	socialUserData	= SocialPlatformDataBase.instance.userData;
			if (PlayerDataBase.instance.nickname.Equals(socialUserData.nickName) == true
			&& PlayerDataBase.instance.profileImageUrl.Equals(socialUserData.profileImageUrl) == true) {
				stepResult.InitSuccess();
				break;
			}

			Loading.Create("GameServerRecvUserInfo");
			// The command object is created, initialised, dispatched and destroyed within this
			// step. Its responseResult is copied before DestroyInstance.
			ODUpdateUserInfoCommand	command	= OANetCommand.MakeInstance<ODUpdateUserInfoCommand>();
			command.Init();
			yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
			Loading.ReleaseObject();
			
			ResponseResult	result	= command.responseResult;
			command.DestroyInstance();
			
			if (result.isSuccess == true) {
				// After the server accepts the update, the social values are copied into
				// PlayerDataBase, so the next comparison finds them equal and skips the request.
				PlayerDataBase.instance.nickname			= socialUserData.nickName;
				PlayerDataBase.instance.profileImageUrl		= socialUserData.profileImageUrl;
				
				stepResult.InitSuccess();
			} else {
				stepResult.InitFail(string.Empty);
				RebootApplication();
			}
			break;
		}
	}


	// >> GameServerDatabase_GrandPrixInfo
	protected IEnumerator GameServer_GetGrandPrixInfo(ResponseResult stepResult) {
		Loading.Create("ResourceLoading");
		ODGrandPrixInfoCommand	command	= OANetCommand.MakeInstance<ODGrandPrixInfoCommand>();
		command.Init();
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		ResponseResult	result	= command.responseResult;
		command.DestroyInstance();
		Loading.ReleaseObject();
		
		if (result.isSuccess == true) {
			stepResult.InitSuccess();
			// The response is read back from HTTP_Recv by its type name and cast. A status of
			// "004" marks the grand prix event inactive, and any other status marks it active.
			HTTP_GrandPrixInfo	grandPrixInfo	= (HTTP_GrandPrixInfo)HTTP_Recv.instance.GetRecvData("HTTP_GrandPrixInfo");
			if (grandPrixInfo.status == "004") {
				EventDataBase.instance.grandPrixDataBase.isEventActive	= false;
			} else {
				EventDataBase.instance.grandPrixDataBase.isEventActive	= true;
			}
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}
	
	// >> GameServerDatabase_CharacterList
	protected IEnumerator GameServer_GetCharacterList(ResponseResult stepResult) {
		Loading.Create("ResourceLoading");
		ODCharacterListCommand	command	= OANetCommand.MakeInstance<ODCharacterListCommand>();
		command.Init();
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		ResponseResult	result	= command.responseResult;
		command.DestroyInstance();
		Loading.ReleaseObject();
		
		if (result.isSuccess == true) {
			stepResult.InitSuccess();
			// The character list is taken from HTTP_Recv under its type name and given to
			// CRSystem, which the slot step below relies on.
			HTTP_GetCharacterList	driver	= (HTTP_GetCharacterList)HTTP_Recv.instance.GetRecvData("HTTP_GetCharacterList");
			CRSystem.instance.UpdateDriverData(driver);
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}
	
	// >> GameServerDatabase_ItemList
	protected IEnumerator GameServer_GetItemList(ResponseResult stepResult) {
		Loading.Create("ResourceLoading");
		ODGetItemListCommand	command	= OANetCommand.MakeInstance<ODGetItemListCommand>();
		command.Init();
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		ResponseResult	result	= command.responseResult;
		command.DestroyInstance();
		Loading.ReleaseObject();
		
		if (result.isSuccess == true) {
			stepResult.InitSuccess();
			// The item list is read from HTTP_Recv by name after the command finishes and passed
			// to CRSystem.UpdateItemData.
			HTTP_GetItemList	itemList	= (HTTP_GetItemList)HTTP_Recv.instance.GetRecvData("HTTP_GetItemList");
			CRSystem.instance.UpdateItemData(itemList);
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}
	
	// >> CarListDatabae_CarList
	protected IEnumerator GameServer_CarList(ResponseResult stepResult) {
		Loading.Create("ResourceLoading");
		ODCarListCommand	command	= OANetCommand.MakeInstance<ODCarListCommand>();
		command.Init();
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		ResponseResult	result	= command.responseResult;
		command.DestroyInstance();
		Loading.ReleaseObject();
		
		if (result.isSuccess == true) {
			stepResult.InitSuccess();
			// Car data from HTTP_Recv is passed to the CarInfoManager instance, while the skill
			// step passes skill packets through the static UpdateServerData overload.
			HTTP_GetCarList	carList						= (HTTP_GetCarList)HTTP_Recv.instance.GetRecvData("HTTP_GetCarList");
			CarInfoManager.instance.UpdateServerData(carList);
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}
	// >> CarListDatabae_RankList
	protected IEnumerator GameServer_GetRankList(ResponseResult stepResult) {
		Loading.Create("ResourceLoading");
		ODGetRankListCommand	command	= OANetCommand.MakeInstance<ODGetRankListCommand>();
		command.Init();
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		ResponseResult	result	= command.responseResult;
		command.DestroyInstance();
		Loading.ReleaseObject();
		
		if (result.isSuccess == true) {
			stepResult.InitSuccess();
			// The rank data is read by CRSystem.SetRankData itself; this method only triggers it
			// after the command succeeds.
			CRSystem.instance.SetRankData();
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}
	
	// >> MessageListDatabase_MessageList
	public IEnumerator GameServer_MessageList(ResponseResult stepResult) {
		Loading.Create("ResourceLoading");
		NetQuery.MessageList	query	= new NetQuery.MessageList();
		query.Build();
		NetDispatcherResult	netResult	= new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
		Loading.ReleaseObject();

		if (netResult.isSuccess == true) {
			stepResult.InitSuccess();

			NetRecive.MessageList	packet	= netResult.GetReciveData<NetRecive.MessageList>();
			ServerNotifyMsgDataBase.instance.UpdateServerData(packet);
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}

	// >> CarSkillSetupDatabase_SkillList
	protected IEnumerator GameServer_SkillList(ResponseResult stepResult) {
		Loading.Create("ResourceLoading");
		NetQuery.CarSkillList	query	= new NetQuery.CarSkillList();
		query.Build();
		NetDispatcherResult	netResult	= new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
		Loading.ReleaseObject();
		
		if (netResult.isSuccess == true) {
			stepResult.InitSuccess();

			NetRecive.CarSkillList	packet	= netResult.GetReciveData<NetRecive.CarSkillList>();
			// Skill data is stored through a static CarInfoManager call, so no instance is needed
			// here.
			CarInfoManager.UpdateServerData(packet);
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}

	// >> EventDatabase_ServerEventControl
	protected IEnumerator GameServer_ServerEventControl(ResponseResult stepResult) {
		Loading.Create("ResourceLoading");
		NetQuery.ServerEventControl	query	= new NetQuery.ServerEventControl();
		query.Build();
		NetDispatcherResult	netResult	= new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
		Loading.ReleaseObject();

		if (netResult.isSuccess == true) {
			stepResult.InitSuccess();

			NetRecive.ServerEventControl	packet	= netResult.GetReciveData<NetRecive.ServerEventControl>();
			// The event store is updated from this packet before the user info step runs. The
			// inline comment above notes that this update removes some stored information.
			EventDataBase.instance.UpdateServerData(packet);
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}

	// >> CRSystem_InviteList
	protected IEnumerator GameServer_GetInvitationList(ResponseResult stepResult) {
		Loading.Create("ResourceLoading");
		ODInvitationListCommand	command	= OANetCommand.MakeInstance<ODInvitationListCommand>();
		command.Init();
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		ResponseResult	result	= command.responseResult;
		command.DestroyInstance();
		Loading.ReleaseObject();
		
		if (result.isSuccess == true) {
			stepResult.InitSuccess();
			HTTP_InviteList	list	= (HTTP_InviteList)HTTP_Recv.instance.GetRecvData("HTTP_InviteList");
			// The invite list is cleared first, then rebuilt from invitationsCount entries using
			// the indexed userId and inviteDate accessors. A count of 0 leaves the list empty, and
			// a repeated login never appends duplicates.
			CRSystem.instance.inviteFriend.Clear();
			for (int i = 0; i < list.invitationsCount; ++i) {
				CRSystem.InviteData	data	= new CRSystem.InviteData();
				data.userId		= list.userId(i);
				data.inviteDate	= list.inviteDate(i);
				CRSystem.instance.inviteFriend.Add(data);
			}
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}

	// >> CRSystem_RecvTradeTrophyList
	protected IEnumerator GameServer_GetTradeTrophyList(ResponseResult stepResult) {
		Loading.Create("ResourceLoading");
		ODTradeTrophyListCommand	command	= OANetCommand.MakeInstance<ODTradeTrophyListCommand>();
		command.Init();
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		ResponseResult	result	= command.responseResult;
		command.DestroyInstance();
		Loading.ReleaseObject();
		
		if (result.isSuccess == true) {
			stepResult.InitSuccess();

			HTTP_TradeBuyValueList	packet	= (HTTP_TradeBuyValueList)HTTP_Recv.instance.GetRecvData("HTTP_TradeBuyValueList");
			// The trade value table is created from the received packet; this step runs only when
			// TradeCar content is enabled.
			TradeCarValueDB.instance.Create(packet);
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}


	// >> GlobalRankingDatabase_GlobalRankingInfo
	protected IEnumerator GameServer_GlobalRankingInfo(ResponseResult stepResult) {
		Loading.Create("ResourceLoading");
		NetQuery.GlobalRankingInfo	query	= new NetQuery.GlobalRankingInfo();
		query.Build();
		NetDispatcherResult	netResult	= new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
		Loading.ReleaseObject();

		if (netResult.isSuccess == true) {
			stepResult.InitSuccess();

			NetRecive.GlobalRankingInfo	packet	= netResult.GetReciveData<NetRecive.GlobalRankingInfo>();
			// Global ranking class data is updated from the packet; a failure stops loading like
			// the other required steps.
			GlobalRankingDataBase.instance.UpdateClassData(packet);
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}

	// >> GlobalRankingDatabase_TimeAttackRankingInfo
	protected IEnumerator GameServer_TimeAttackRankingInfo(ResponseResult stepResult) {
		Loading.Create("ResourceLoading");
		NetQuery.TimeAttackRankingList	query	= new NetQuery.TimeAttackRankingList();
		query.Build();
		NetDispatcherResult	netResult	= new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
		Loading.ReleaseObject();

		if (netResult.isSuccess == true) {
			stepResult.InitSuccess();

			NetRecive.TimeAttackRankingList	packet	= netResult.GetReciveData<NetRecive.TimeAttackRankingList>();
			// Runs only when time attack is enabled. Otherwise the caller uses CreateEditorMode,
			// and this request is never sent.
			TimeAttackRankingDataBase.instance.UpdateGroupData(packet);
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}

	// >> GlobalRankingDatabase_BossInfo
	protected IEnumerator GameServer_BossInfo(ResponseResult stepResult) {
		Loading.Create("ResourceLoading");
		NetQuery.BossInfo	query	= new NetQuery.BossInfo();
		query.Build();
		NetDispatcherResult	netResult	= new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
		Loading.ReleaseObject();

		if (netResult.isSuccess == true) {
			stepResult.InitSuccess();

			NetRecive.BossInfo	packet	= netResult.GetReciveData<NetRecive.BossInfo>();
			// Runs only in boss mode; the boss store takes the server info directly from the
			// packet.
			BossDataBase.instance.SetServerInfo(packet);
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}

	// >> AttendEvent
	protected IEnumerator GameServer_AttendEvent() {
		// Unlike the required steps, a failure here neither shows the reboot popup nor reports
		// back. The attendance store is built only when the request succeeds.
		Loading.Create("ResourceLoading");
		NetQuery.AttendListInfo	query	= new NetQuery.AttendListInfo();
		query.Build();
		NetDispatcherResult	netResult	= new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
		Loading.ReleaseObject();

		if (netResult.isSuccess == true) {
			NetRecive.AttendListInfo    packet = netResult.GetReciveData<NetRecive.AttendListInfo>();

			AttendDataBase.instance.Build(packet);
		}
	}

	// >> 낙뿌 유저 리스트 가져오기
	protected IEnumerator GameServer_DummyUserList(ResponseResult stepResult) {
		Loading.Create("ResourceLoading");
		
		NetQuery.DummyUserList query = new NetQuery.DummyUserList();
		query.Build();
		NetDispatcherResult netResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
		
		Loading.ReleaseObject();

		if (netResult.isSuccess == true) {
			stepResult.InitSuccess();
			NetRecive.DummyUserList packet = netResult.GetReciveData<NetRecive.DummyUserList>();

			// Runs only when the DummyUserList content type is enabled; on success the packet
			// builds the dummy user store inside EventDataBase.
			EventDataBase.instance.eventDummyUserDataBase.Build(packet);
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}

	// >> CRSystem_SendSlotInfo
	protected IEnumerator _SendSlotInfo(ResponseResult stepResult, int serveridx) {
		// The loading indicator is created once before the breakable block and released right
		// after the single dispatch, so every exit path has released it.
		Loading.Create("RequestUnlockSlot");

		while(true) {
			NetQuery.SlotInfo	query	= new NetQuery.SlotInfo();
			query.Build(serveridx);
			
			NetDispatcherResult	dispatcherResult	= new NetDispatcherResult();
			yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, dispatcherResult));
			Loading.ReleaseObject();
			
			// A network error breaks out without writing stepResult and without a reboot popup.
			// The caller then reads the success left by the character list step, and loading
			// continues.
			if (dispatcherResult.isNetError) {
				if (Glocalization.instance.spec.isDebugLog) Debug.Log("NetQuery.SlotInfo networkError");
				break;
			}

			// A server-side failure is recorded as a failed step, which stops the data chain. No
			// reboot popup is shown here.
			if (dispatcherResult.isSuccess == false) {
				stepResult.InitFail(string.Empty);
				if (Glocalization.instance.spec.isDebugLog) Debug.Log("NetQuery.SlotInfo Fail : " + dispatcherResult.errorCode);
				break;
			}
			
			NetRecive.SlotInfo	recivePacket	= dispatcherResult.GetReciveData<NetRecive.SlotInfo>();
			CRSystem.instance.UpdateDriverSlotInfo(recivePacket);
			stepResult.InitSuccess();
			
			break;
		}
	}
	
	protected IEnumerator GameServer_DropAlphabetEvent(ResponseResult stepResult) {
		Loading.Create("DropAlphabetEvent Loading");

		NetQuery.GetLetter	query	= new NetQuery.GetLetter();
		query.Build();
		NetDispatcherResult	netResult	= new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
		Loading.ReleaseObject();
		if (netResult.isSuccess == true) {
			stepResult.InitSuccess();

			NetRecive.GetLetter	packet	= netResult.GetReciveData<NetRecive.GetLetter>();
			// Gathered letters are reset before new ones are applied. A null indexValues array
			// leaves them in the reset state.
			CRSystem.instance.ResetDropAlphabet();

			if (packet.indexValues != null) {
				CRSystem.instance.SetGatherAlphabet(packet.indexValues);
			}
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}

	// >> GameServerDataBase_OneMillionPromotion
	protected IEnumerator GameServer_MillionPromotion(ResponseResult stepResult) {
		Loading.Create("MillionPromotion Loading");
		
		NetQuery.EventOneMillionPromotionInfo	query = new NetQuery.EventOneMillionPromotionInfo();
		query.Build();
		NetDispatcherResult	netResult = new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
		Loading.ReleaseObject();
		
		if (netResult.isSuccess == true) {
			stepResult.InitSuccess();
			
			NetRecive.EventOneMillionPromotionInfo	packet = netResult.GetReciveData<NetRecive.EventOneMillionPromotionInfo>();
			// Only the reward type from the packet is kept, in the event store. This step runs
			// only when the Big100000000Event content type is enabled.
			EventDataBase.instance.SetEventMillionPromotionRewardType(packet.rewardType);
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}


	// >> InventoryInfo// inventorycount
	protected IEnumerator GameServer_InventoryInfo(ResponseResult stepResult) {
		Loading.Create("GameServer_InventoryInfo");
		NetQuery.InventoryInfo	query	= new NetQuery.InventoryInfo();
		query.Build();
		NetDispatcherResult	netResult	= new NetDispatcherResult();
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult));
		Loading.ReleaseObject();
		
		// On success the inventory space and equipped item counts are copied into CRSystem, and
		// stepResult is left as GameServer_DropAlphabetEvent set it.
		if (netResult.isSuccess == true) {
			NetRecive.InventoryInfo	recivePacket	= netResult.GetReciveData<NetRecive.InventoryInfo>();
			CRSystem.instance.itemInventory.inventorycount			= recivePacket.inventorySpaceCnt;
			CRSystem.instance.itemInventory.itemcount		= recivePacket.equipItemCnt;
		} else {
			stepResult.InitFail(string.Empty);
			RebootApplication();
		}
	}

	// >> ShowNotice
	private IEnumerator ShowNotice() {
		// Started without being waited on by GameServerDataLoadingProcess. It waits only for the
		// native notice callback, and the result is logged and nothing else.
		if (Glocalization.instance.spec.isDebugLog == true) { Debug.Log("Update Popup"); }

		ResponseSyncReciver	Reciver	= ResponseSyncReciver.MakeInstance();
		DraveLioervice.instance.ShowNotice(Reciver.responseHandle);
		yield return StartCoroutine(Reciver.WaitForRecive());
		ResponseResult	result	= Reciver.result;
		Reciver.DestroyInstance();
				
		if (result.isSuccess == true) {
			if (Glocalization.instance.spec.isDebugLog == true) { Debug.Log("ShowNotice is Success"); }
		} else {
			if (Glocalization.instance.spec.isDebugLog == true) { Debug.Log("ShowNotice is Success not"); }
		}
	}


	// 게임종료
	protected void QuitApplication() {
		// Called by name from the security and ban popups. The banner is hidden before the
		// platform quit.
		DraveLioervice.instance.HideBanner();

		OSPlatform.instance.QuitApplication();
	}

	// 재시작
	protected void RebootApplication() {
		// Shown by most failing steps. It only hides the banner and opens the reboot popup and
		// does not stop the caller, so every caller also records the failure or breaks out itself.
		DraveLioervice.instance.HideBanner();
		RebootApplicationPopup.Create();
	}

}
