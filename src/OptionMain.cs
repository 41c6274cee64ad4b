using UnityEngine;
using System.IO;
using System.Collections;

public class OptionMain : PopupBase
{
	public UILabel userID_Label;
	public UISprite soundSprite;
	public UISprite recvMsgSprite;
	public UISprite boastSprite;
	public UISprite qualitySprite;
	public UISprite privacySprite;
	public GameObject receivBtn;
	public GameObject privateBtn;
	public GameObject alertBtn;

	protected ResponseHandle.Handle	m_SocialResponse_Logout;
	protected ResponseHandle.Handle	m_SocialResponse_Unregister;

	public UIGrid m_UIGrid;


	//==============================================* Function *========================================================//	
	protected static OptionMain ms_Instance = null; // 인스턴스.

	public static OptionMain Create( PopupStd.ResultHandle resultHandle )
	{  // 생성..
		ReleaseObject();

		GameObject go = Instantiate( Resources.Load("UI/Prefabs/OptionMain") ) as GameObject;

		GameObject popup = GameObject.FindGameObjectWithTag("Popup");
		if( popup != null )
		{
			go.transform.parent = popup.transform;
			go.transform.localPosition = new Vector3( 0.0f, 0.0f, -5.0f );
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
		}

		ms_Instance = go.GetComponent<OptionMain>();
		ms_Instance.m_ResultHandle = resultHandle;

		return ms_Instance;
	}

	public static void ReleaseObject()
	{  // 소멸..
		if( ms_Instance == null ) return;
		DestroyImmediate( ms_Instance.gameObject );
		ms_Instance = null;
	}
	
	void Start()
	{
		CheckSoundFlag();
		CheckRecvMsg();
		CheckBoastAble();
		CheckPrivacyAble();
		CheckQualityFlag();
	}

	void Awake()
	{
		userID_Label.text = SocialPlatformDataBase.instance.userData.gameServerUserID.ToString();

		if(ContentsEnableController.IsEanble(ContentsEnableController.eContentsType.SendTire))
		{
			NGUITools.SetActive( receivBtn, true );	
		}
		else
		{
			NGUITools.SetActive( receivBtn, false );
		}
		
		if(Glocalization.instance.spec.enableGlobalRanking)
		{
			NGUITools.SetActive( privateBtn, true );	
		}
		else
		{
			NGUITools.SetActive( privateBtn, true );
		}
		m_UIGrid.Reposition();

		m_SocialResponse_Logout = new ResponseHandle.Handle( SocialPlatformHandle_Logout );
		m_SocialResponse_Unregister = new ResponseHandle.Handle( SocialPlatformHandle_Unregister );
	}

//------------------------------------------------------------------*/
private void OnExit()
	{
		SendResult( PopupResult.eResultType.Done );
		ReleaseObject();
	}

	//----------------------------------------------------------------------------*/
	private void OnService()
	{
#if !UNITY_EDITOR
		Application.OpenURL(Glocalization.instance.address.gamePolicy);
#endif
	}

	//----------------------------------------------------------------------------*/
	private void OnQuestion()
	{
		PopUp.Create( PopUp.eStyle.OkCancel, this.gameObject, "QuestionOk", string.Empty, "CSQuestion" );
	}

	//----------------------------------------------------------------------------*/
	private void QuestionOk()
	{
#if !UNITY_EDITOR
		Application.OpenURL( Glocalization.instance.address.gameFAQ );
#endif
	}

	//----------------------------------------------------------------------------*/
	private void OnWithOut()
	{
		PopUp popup = PopUp.Create( PopUp.eStyle.YesNo, this.gameObject, "OnWithOutNoticeOk", string.Empty, "WithOutNotice" );
		popup.SetLabelSize( 24.0f, 24.0f );
	}

	//----------------------------------------------------------------------------*/
	private void OnWithOutNoticeOk()
	{
		PopUp.Create( PopUp.eStyle.YesNo, this.gameObject, "OnWithOutOk", string.Empty, "WithOutMsg" );
	}

	//----------------------------------------------------------------------------*/
	private void OnWithOutOk()
	{
		Loading.Create(string.Empty);

		SocialPlatform.instance.Unregister( m_SocialResponse_Unregister );
	}

	//----------------------------------------------------------------------------*/
	private void SocialPlatformHandle_Unregister(ResponseResult result)
	{
		Loading.ReleaseObject();

		if(result.isSuccess == false)
		{
			return;
		}

		StartCoroutine( WaitForWithDrawal() );
	}

	IEnumerator WaitForWithDrawal()
	{
		NetQuery.WithDrawal query = new NetQuery.WithDrawal();
		query.Build();

		NetDispatcherResult dispatcherResult = new NetDispatcherResult();

		Loading.Create("WaitForWithDrawal");
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, dispatcherResult ));
		Loading.ReleaseObject();

		Generic_HTTP_Log.WithDrawal(PlayerDataBase.instance.goldAmount, PlayerDataBase.instance.tireCount, PlayerDataBase.instance.trophyCount);

		if( dispatcherResult.isSuccess )
		{
			OSPlatform.instance.RebootApplication();
		}
		else
		{
			WithDrawalFailServer( dispatcherResult.errorCode );
		}
	}

	private void WithDrawalFailServer(string errorCode)
	{
		PopUp.Create( PopUp.eStyle.Done, this.gameObject, "QuitApplication", string.Empty, "NetworkError", errorCode );
	}

	//----------------------------------------------------------------------------*/
	private void OnLogOut()
	{
		PopUp.Create( PopUp.eStyle.YesNo, this.gameObject, "OnLogOutOk", string.Empty, "KakaoLogOut" );
	}

	//----------------------------------------------------------------------------*/
	private void OnLogOutOk()
	{
		Loading.Create( string.Empty );
		SocialPlatform.instance.Logout( m_SocialResponse_Logout );
	}

	private void SocialPlatformHandle_Logout(ResponseResult result)
	{
		Loading.ReleaseObject();

		if ( result.isSuccess == false )
		{
			return;
		}

		OSPlatform.instance.RebootApplication();
	}

	//----------------------------------------------------------------------------*/
	private void CompleteServer()
	{
		HTTP_Recv.instance.RemoveRecvData();
		OnReBoot();
	}

	//----------------------------------------------------------------------------*/
	private void RecvFailServer()
	{
	}

	//----------------------------------------------------------------------------*/
	private void OnReBoot()
	{
		GameObject Popup = GameObject.FindGameObjectWithTag("Popup");
		if( Popup != null )
		{
			FadeEffect.Shot( Popup, Color.white, 0.0f, 1.0f, 1.0f, true);
		}
		OSPlatform.instance.RebootApplication();
	}

	//----------------------------------------------------------------------------*/
	private void OnSoundFlag()
	{
		if(CRSystem.instance.isSound == 0)
		{
			CRSystem.instance.isSound = 1;
		}
		else
		{
			CRSystem.instance.isSound = 0;
		}

		CheckSoundFlag();
	}

	//----------------------------------------------------------------------------*/
	private void OnAlert()
	{
		if(CRSystem.instance.boastReject == true)
		{
			StartCoroutine(WaitForOnAlert(false));
		}
		else if(CRSystem.instance.boastReject == false)
		{
			StartCoroutine(WaitForOnAlert(true));
		}
	}

	//----------------------------------------------------------------------------*/
	private IEnumerator WaitForOnAlert(bool _IsReject)
	{
		Loading.Create("WaitForOnAlert");

		var command = OANetCommand.MakeInstance<ODAbleBoastCommand>();
		command.Init(_IsReject);
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( command ));
		var result = command.responseResult;
		command.DestroyInstance();

		Loading.ReleaseObject();

		if (result.isSuccess)
		{
			BoastAbleCompleteServer();
		}
		else
		{
			BoastAbleFailServer(result.errorCode);
		}
	}

	//----------------------------------------------------------------------------*/
	private void BoastAbleCompleteServer()
	{
		Loading.ReleaseObject();

		if( Glocalization.instance.spec.isDebugLog ) Debug.Log( "[OptionMain::BoastAbleComplelte]" );

		CRSystem.instance.boastReject = !CRSystem.instance.boastReject;

		CRSystem.RankData rankData = CRSystem.instance.GetMyInfo( CRSystem.eRankType.Total );
		if( rankData != null ) rankData.boastReject = CRSystem.instance.boastReject;

		CheckBoastAble();
	}

	//----------------------------------------------------------------------------*/
	private void BoastAbleFailServer(string errorCode)
	{
		PopUp popup = PopUp.Create( PopUp.eStyle.Done, this.gameObject, string.Empty, string.Empty, errorCode );
		popup.SetLabelSize( 24.0f, 24.0f );
	}

	//----------------------------------------------------------------------------*/
	private void OnRecvMsg()
	{
		if(PlayerDataBase.instance.canPresent)
		{
			StartCoroutine(WaitForOnRecvMsg(false));
		}
		else
		{
			StartCoroutine(WaitForOnRecvMsg(true));
		}
	}

	//----------------------------------------------------------------------------*/
	private IEnumerator WaitForOnRecvMsg(bool _IsAble)
	{
		Loading.Create("WaitForOnRecvMsg");

		var command = OANetCommand.MakeInstance<ODSetAbleReciveTireCommand>();
		command.Init(_IsAble);
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( command ));
		var result = command.responseResult;
		command.DestroyInstance();

		Loading.ReleaseObject();

		if (result.isSuccess)
		{
			GiftAbleCompleteServer();
		}
		else
		{
			GiftAbleFailServer(result.errorCode);
		}
	}

	//----------------------------------------------------------------------------*/
	private void GiftAbleCompleteServer()
	{
		if( Glocalization.instance.spec.isDebugLog ) Debug.Log( "OptionMain::GiftAblecomplete" );

		Loading.ReleaseObject();
		PlayerDataBase.instance.canPresent = !PlayerDataBase.instance.canPresent;

		CRSystem.RankData rankData = CRSystem.instance.GetMyInfo( CRSystem.eRankType.Total );
		if( rankData != null ) rankData.canPresent = PlayerDataBase.instance.canPresent;

		CheckRecvMsg();

		Generic_HTTP_Log.PresentReceive( PlayerDataBase.instance.canPresent );
	}

	//----------------------------------------------------------------------------*/
	private void GiftAbleFailServer(string errorCode)
	{
		if( Glocalization.instance.spec.isDebugLog ) Debug.Log( "[GiftAbleFailServer]" );

		PopUp popup = PopUp.Create( PopUp.eStyle.Done, this.gameObject, string.Empty, string.Empty, errorCode );
		popup.SetLabelSize( 24.0f, 24.0f );
	}

	//----------------------------------------------------------------------------*/
	private void OnPrivacy()
	{
		if(PlayerDataBase.instance.isPrivacyAgree == true)
		{
			StartCoroutine(WaitForOnPrivacy(false));
		}
		else if(PlayerDataBase.instance.isPrivacyAgree == false)
		{
			StartCoroutine(WaitForOnPrivacy(true));
		}
	}

	//----------------------------------------------------------------------------*/
	private IEnumerator WaitForOnPrivacy(bool _IsAble)
	{
		Loading.Create("WaitForOnPrivacy");

		var command = OANetCommand.MakeInstance<ODAblePrivacyCommand>();
		command.Init(_IsAble);
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( command ));
		var result = command.responseResult;
		command.DestroyInstance();

		Loading.ReleaseObject();

		if (result.isSuccess)
		{
			PrivacyAgreeCompleteServer();
		}
		else
		{
			PrivacyAgreeFailServer(result.errorCode);
		}
	}

	//----------------------------------------------------------------------------*/
	private void PrivacyAgreeCompleteServer()
	{
		if( Glocalization.instance.spec.isDebugLog ) Debug.Log( "OptionMain::PrivacyAgreeCompleteServer" );

		Loading.ReleaseObject();
		PlayerDataBase.instance.isPrivacyAgree = !PlayerDataBase.instance.isPrivacyAgree;
		CRSystem.instance.canCheckPrivacyShowed = CRSystem.instance.canCheckPrivacyShowed == 0 ? 1 : 0;

		CheckPrivacyAble();

		if( Glocalization.instance.spec.isDebugLog ) Debug.Log( "Privacy Agreement : " +  PlayerDataBase.instance.isPrivacyAgree.ToString() );
	}

	//----------------------------------------------------------------------------*/
	private void PrivacyAgreeFailServer(string errorCode)
	{
		if( errorCode == "SVC_9000" )
		{
			PopUp popup = PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, errorCode );
			popup.SetLabelSize( 24.0f, 24.0f );
		}
		else
		{
			PopUp popup = PopUp.Create( PopUp.eStyle.Done, this.gameObject, string.Empty, string.Empty, errorCode );
			popup.SetLabelSize( 24.0f, 24.0f );
		}
	}

	//----------------------------------------------------------------------------*/
	private void OnQualityFlag()
	{
		PlayOption.eQuality quality = CRSystem.instance.IsEnableQuality( PlayOption.eQuality.Low ) ? PlayOption.eQuality.Default : PlayOption.eQuality.Low;
		CRSystem.instance.SetQuality( quality );
		
		CheckQualityFlag();
	}

	//----------------------------------------------------------------------------*/
	private void CheckRecvMsg()
	{
		if(PlayerDataBase.instance.canPresent)
		{
			recvMsgSprite.spriteName = "switch_on";
		}
		else
		{
			recvMsgSprite.spriteName = "switch_off";
		}
	}

	//----------------------------------------------------------------------------*/
	private void CheckSoundFlag()
	{
		if(CRSystem.instance.isSound == 0)
		{
			AudioListener.volume = 0.0f;
			soundSprite.spriteName = "switch_off";
		}
		else
		{
			AudioListener.volume = 1.0f;
			soundSprite.spriteName = "switch_on";
		}
	}

	//----------------------------------------------------------------------------*/
	private void CheckQualityFlag()
	{
		qualitySprite.spriteName = CRSystem.instance.IsEnableQuality( PlayOption.eQuality.Low ) ? "switch_on" : "switch_off";
	}
	
	//----------------------------------------------------------------------------*/
	private void CheckBoastAble()
	{
		if(CRSystem.instance.boastReject == true)
		{
			boastSprite.spriteName = "switch_off";
		}
		else if(CRSystem.instance.boastReject == false)
		{
			boastSprite.spriteName = "switch_on";
		}
	}

	//----------------------------------------------------------------------------*/
	private void CheckPrivacyAble()
	{
		if(CRSystem.instance.canCheckPrivacyShowed == 1)
		{
			privacySprite.spriteName = "switch_off";
		}
		else
		{
			privacySprite.spriteName = "switch_on";
		}
	}
}
