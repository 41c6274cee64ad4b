/*
 * Runs an event-sale popup that sells two kinds of offer: server-side packages and car class
 * upgrades. A tap on a package stores the chosen offer and asks for confirmation. On confirmation,
 * BuyPackageOk starts one of two request coroutines. Each coroutine ends either in a failure popup
 * or in a completion handler. The completion handlers update the local gold or trophy counts and
 * write a purchase log. The package path also resyncs the car, driver or item lists before
 * closing. Only one instance exists at a time; it is held in ms_Instance, and OnExit reports Done
 * and then destroys it.
 */
using UnityEngine;
using System.Collections;

public class EventSale : PopupBase
{
	public int page;
	public int prevPage;

	/// <summary>
	/// The selection chosen in OnSelectPackage. BuyPackageOk takes no arguments, so the choice must
	/// be kept here. BuyPackageOk reads it to pick the purchase path, CompleteBuyClassServer reads
	/// it to find the car, and the purchase log reads it as well.
	/// </summary>
	private EventPackage.eSelectType selectPackage;

	private class ServerRAResult
	{
		protected bool m_Recive;
		protected bool m_Success;

		public ServerRAResult()
		{
		}

		public void Clear()
		{
			recive = false;
			success = false;
		}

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
	}

	private ServerRAResult m_ServerRAResult = new ServerRAResult();

	public GameObject[] packagePage;

	/// <summary>
	/// Set by _BuyPackage and read by CompleteBuyPackageServer, which uses it to choose the
	/// completion message for packages 7 and 8.
	/// </summary>
	public EventPackage.eSelectType m_packageIndex;

	//==============================================* Function *========================================================//	
	public static EventSale ms_Instance = null;

	/// <summary>
	/// Destroys any earlier instance first, so at most one popup exists. The new popup is parented
	/// under the Popup-tagged object at local z -10. If no such object exists, it keeps the
	/// prefab's own transform at the scene root. The result handle is stored for SendResult in
	/// OnExit.
	/// </summary>
	public static EventSale Create( PopupStd.ResultHandle resultHandle )
	{
		ReleaseObject();

		GameObject go = Instantiate( Resources.Load("UI/Prefabs/EventSale") ) as GameObject;

		GameObject popup = GameObject.FindGameObjectWithTag("Popup");
		if( popup != null )
		{
			go.transform.parent = popup.transform;
			go.transform.localPosition = new Vector3( 0.0f, 0.0f, -10.0f );
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
		}

		ms_Instance = go.GetComponent<EventSale>();
		ms_Instance.m_ResultHandle = resultHandle;

		return ms_Instance;
	}

	/// <summary>
	/// Returns without effect when no instance exists. DestroyImmediate removes the object in the
	/// same frame, so a following Create cannot find two popups.
	/// </summary>
	public static void ReleaseObject()
	{
		if( ms_Instance == null ) return;
		DestroyImmediate( ms_Instance.gameObject );
		ms_Instance = null;
	}

	void Start()
	{
	}

	// ACTION. 옵션 팩키지 선택.
	public void OnSelectPackage( GameObject sender )
	{
		EventPackage package = sender.GetComponent<EventPackage>();
		// A sender without an EventPackage component is ignored, and no popup opens.
		if( package == null ) return;

		selectPackage = package.selectPackage;

		// Passes this object and the handler name BuyPackageOk for the OK choice. The selected
		// package's name is used as the message key.
		PopUp.Create( PopUp.eStyle.OkCancel, this.gameObject, "BuyPackageOk", string.Empty, selectPackage.ToString() );
	}

	/// <summary>
	/// Looks up the car by name and sends its index with the class enum's name, so eCarClassType.S
	/// becomes "S".
	/// </summary>
	private void _BuyCarClassUpPackage(string CarName, CRSystem.eCarClassType ClassType)
	{
		CarDynamicData targetData = CarInfoManager.instance.GetCarDataByName( CarName );
		StartCoroutine( WaitForBuyClass(targetData.index, ClassType.ToString()) );
	}

	/// <summary>
	/// Shows a loading indicator for the whole request and releases it before any result popup
	/// appears.
	/// </summary>
	IEnumerator WaitForBuyClass(int _Index, string _ClassType)
	{
		Loading.Create("WaitForBuyClass");

		var command = OANetCommand.MakeInstance<ODBuyClassCommand>();
		command.Init( _Index, _ClassType );
		yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( command ));
		// The response is read before DestroyInstance, because the command object is released
		// right after.
		var result = command.responseResult;
		command.DestroyInstance();

		Loading.ReleaseObject();

		if (result.isSuccess)
		{
			CompleteBuyClassServer();
		}
		else
		{
			FailBuyClassServer(result.errorCode);
		}
	}

	/// <summary>
	/// Two error codes open a YesNo popup whose yes handler, BuyGoldOk or BuyTrophyOk, opens a shop
	/// and closes this popup. Any other code is shown as the text of a Done popup with its label
	/// size set to 24.
	/// </summary>
	private void FailBuyClassServer(string errorCode)
	{
		if( errorCode == "SVC_5002" )
		{
			PopUp.Create( PopUp.eStyle.YesNo, this.gameObject, "BuyGoldOk", string.Empty, "GoldEmpty" );
		}
		else if( errorCode == "SVC_5015" )
		{
			PopUp.Create( PopUp.eStyle.YesNo, this.gameObject, "BuyTrophyOk", string.Empty, "TrophyEmpty" );
		}
		else
		{
			PopUp popup = PopUp.Create( PopUp.eStyle.Done, this.gameObject, string.Empty, string.Empty, errorCode );
			popup.SetLabelSize( 24.0f, 24.0f );
		}
	}

	/// <summary>
	/// Records the selection for CompleteBuyPackageServer, then sends the enum's integer value as
	/// the package number.
	/// </summary>
	public void _BuyPackage(EventPackage.eSelectType packageIndex)
	{
		m_packageIndex = packageIndex;
		StartCoroutine( WaitForBuyPackage((int)packageIndex) );
	}

	IEnumerator WaitForBuyPackage(int _packageIndex)
	{
		NetQuery.BuyPackage query = new NetQuery.BuyPackage();
		query.Build( _packageIndex );

		NetDispatcherResult dispatcherResult = new NetDispatcherResult();

		Loading.Create("WaitForBuyPackage");
		// DispatchSync fills dispatcherResult, which is then read for success, the error code or
		// the received packet.
		yield return StartCoroutine( NetDispatcher.instance.DispatchSync( query, dispatcherResult ));
		Loading.ReleaseObject();

		if( dispatcherResult.isSuccess )
		{
			NetRecive.BuyPackage resultPacket = dispatcherResult.GetReciveData<NetRecive.BuyPackage>();
			CompleteBuyPackageServer( resultPacket );
		}
		else
		{
			FailBuyPackageServer( dispatcherResult.errorCode );
		}
	}

	/// <summary>
	/// Uses the same error-code mapping as FailBuyClassServer.
	/// </summary>
	private void FailBuyPackageServer(string errorCode)
	{
		if( errorCode == "SVC_5002" )
		{
			PopUp.Create( PopUp.eStyle.YesNo, this.gameObject, "BuyGoldOk", string.Empty, "GoldEmpty" );
		}
		else if( errorCode == "SVC_5015" )
		{
			PopUp.Create( PopUp.eStyle.YesNo, this.gameObject, "BuyTrophyOk", string.Empty, "TrophyEmpty" );
		}
		else
		{
			PopUp popup = PopUp.Create( PopUp.eStyle.Done, this.gameObject, string.Empty, string.Empty, errorCode );
			popup.SetLabelSize( 24.0f, 24.0f );
		}
	}

	/// <summary>
	/// Packages 1, 2, 7 and 8 go through the server package purchase. Packages 9 to 15 each buy the
	/// S class for one fixed car name. Any other value only logs a warning and leaves the popup
	/// open.
	/// </summary>
	private void BuyPackageOk()
	{
		switch(selectPackage)
		{
		case EventPackage.eSelectType.Package1:
		case EventPackage.eSelectType.Package2:
		case EventPackage.eSelectType.Package7:
		case EventPackage.eSelectType.Package8:
			_BuyPackage( selectPackage );
			break;
		case EventPackage.eSelectType.Package9:		_BuyCarClassUpPackage("McLaren", CRSystem.eCarClassType.S ); break;
		case EventPackage.eSelectType.Package10:	_BuyCarClassUpPackage("Falcon", CRSystem.eCarClassType.S ); break;
		case EventPackage.eSelectType.Package11:	_BuyCarClassUpPackage("Choper", CRSystem.eCarClassType.S ); break;
		case EventPackage.eSelectType.Package12:	_BuyCarClassUpPackage("Ne88", CRSystem.eCarClassType.S ); break;
		case EventPackage.eSelectType.Package13:	_BuyCarClassUpPackage("Mustang", CRSystem.eCarClassType.S ); break;
		case EventPackage.eSelectType.Package14:	_BuyCarClassUpPackage("GTR", CRSystem.eCarClassType.S ); break;
		case EventPackage.eSelectType.Package15:	_BuyCarClassUpPackage("Hummer", CRSystem.eCarClassType.S ); break;
		default:
			Debug.LogWarning( "Not SelectPackage" );
			break;
		}
	}

	/// <summary>
	/// The server's packageType decides which currency changed and which lists to resync. Types 1
	/// and 2 change gold and resync cars, and type 2 also resyncs drivers. Type 3 changes trophies
	/// with no resync. Types 7 and 8 change gold and resync items. A null packet or any other type
	/// leaves every amount at 0 and every flag false, but the code still logs and exits.
	/// </summary>
	private void CompleteBuyPackageServer( NetRecive.BuyPackage packet )
	{
		// The bought message of packages 7 and 8 is keyed on the requested package, shown here only.
		if( m_packageIndex == EventPackage.eSelectType.Package7 ) CompleteBuyMent.Create( new Vector3(0.0f, 0.0f, -10.0f), new Color(0.0f, 0.0f, 0.0f, 0.5f), "UseItemPackageBuyComplete" );
		else if( m_packageIndex == EventPackage.eSelectType.Package8 ) CompleteBuyMent.Create( new Vector3(0.0f, 0.0f, -10.0f), new Color(0.0f, 0.0f, 0.0f, 0.5f), "OilPackageBuyComplete" );

		long useGold = 0;
		long useTrophy = 0;
		long totalGold = 0;
		long totalTrophy = 0;

		bool syncCarList = false;
		bool syncDriver = false;
		bool syncItemList = false;

		if( packet != null )
		{
			switch(packet.packageType)
			{
			case 1:
				// The spent amount is computed before the local gold is overwritten. For example,
				// gold 5000 with remainGoldAmt 3200 gives useGold 1800 and totalGold 3200, and
				// gold becomes 3200. Swapping these lines would always give 0.
				useGold = PlayerDataBase.instance.goldAmount - packet.remainGoldAmt;
				totalGold = packet.remainGoldAmt;
				PlayerDataBase.instance.goldAmount = packet.remainGoldAmt;
				syncCarList = true;
				break;
			case 2:
				useGold = PlayerDataBase.instance.goldAmount - packet.remainGoldAmt;
				totalGold = packet.remainGoldAmt;
				PlayerDataBase.instance.goldAmount = packet.remainGoldAmt;
				syncCarList = true;
				syncDriver = true;
				break;
			case 3:
				useTrophy = PlayerDataBase.instance.trophyCount - packet.remainTrophyCnt;
				totalTrophy = packet.remainTrophyCnt;
				PlayerDataBase.instance.trophyCount = packet.remainTrophyCnt;
				break;
			case 7:
				useGold = PlayerDataBase.instance.goldAmount - packet.remainGoldAmt;
				totalGold = packet.remainGoldAmt;
				PlayerDataBase.instance.goldAmount = packet.remainGoldAmt;
				syncItemList = true;
				break;
			case 8:
				useGold = PlayerDataBase.instance.goldAmount - packet.remainGoldAmt;
				totalGold = packet.remainGoldAmt;
				PlayerDataBase.instance.goldAmount = packet.remainGoldAmt;
				syncItemList = true;
				break;
			}
		}

		Generic_HTTP_Log.PackageBuy( (int)selectPackage, useGold, useTrophy, totalGold, totalTrophy );

		// Closing waits for the coroutine, so the popup stays until every requested resync
		// finishes.
		StartCoroutine( ServerDataSyncAndExit(syncCarList, syncDriver, syncItemList) );
	}

	/// <summary>
	/// Runs the requested syncs one after another, each with its own loading indicator. A failed
	/// sync opens a reboot popup but does not stop the later syncs or the final OnExit. With every
	/// flag false, it exits at once.
	/// </summary>
	IEnumerator ServerDataSyncAndExit(bool SyncCarList, bool SyncDriver, bool SyncItemList)
	{
		if( SyncCarList )
		{
			Loading.Create( "ServerDataSyncAndExit(car)");

			var command = OANetCommand.MakeInstance<ODCarListCommand>();
			command.Init();
			yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( command ));
			var result = command.responseResult;
			command.DestroyInstance();

			Loading.ReleaseObject();

			if (result.isSuccess)
			{
				// After a successful command, the reply is read from HTTP_Recv's cache under its
				// type-name key.
				HTTP_GetCarList serverData = (HTTP_GetCarList)HTTP_Recv.instance.GetRecvData( "HTTP_GetCarList" );
				CarInfoManager.instance.UpdateServerData( serverData );
			}
			else
			{
				RebootApplicationPopup.Create();
			}
		}

		if( SyncDriver )
		{
			Loading.Create( "ServerDataSyncAndExit(driver)");

			var command = OANetCommand.MakeInstance<ODCharacterListCommand>();
			command.Init();
			yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( command ));
			var result = command.responseResult;
			command.DestroyInstance();

			Loading.ReleaseObject();

			if (result.isSuccess)
			{
				HTTP_GetCharacterList serverData = (HTTP_GetCharacterList) HTTP_Recv.instance.GetRecvData( "HTTP_GetCharacterList" );
				CRSystem.instance.UpdateDriverData( serverData );
			}
			else
			{
				RebootApplicationPopup.Create();
			}
		}

		if( SyncItemList )
		{
			Loading.Create( "ServerDataSyncAndExit(item)");

			var command = OANetCommand.MakeInstance<ODGetItemListCommand>();
			command.Init();
			yield return StartCoroutine( ODNetCommandDispatcher.instance.DispatchSync( command ));
			var result = command.responseResult;
			command.DestroyInstance();

			Loading.ReleaseObject();

			if (result.isSuccess)
			{
				HTTP_GetItemList serverData = (HTTP_GetItemList) HTTP_Recv.instance.GetRecvData( "HTTP_GetItemList" );
				CRSystem.instance.UpdateItemData( serverData );
			}
			else
			{
				RebootApplicationPopup.Create();
			}
		}

		OnExit();
	}

	private void CarListCompleteServer()
	{
		if( Glocalization.instance.spec.isDebugLog ) Debug.Log( "CarListCompleteServer" );

		m_ServerRAResult.recive = true;
		m_ServerRAResult.success = true;
	}

	private void GetDriverListCompleteServer()
	{
		if( Glocalization.instance.spec.isDebugLog ) Debug.Log( "GetDriverListCompleteServet" );

		m_ServerRAResult.recive = true;
		m_ServerRAResult.success = true;
	}

	private void GetItemListCompleteServer()
	{
		if( Glocalization.instance.spec.isDebugLog ) Debug.Log( "GetItemListcompleteServer" );

		m_ServerRAResult.recive = true;
		m_ServerRAResult.success = true;
	}

	IEnumerator WaitServerData()
	{
		while( true )
		{
			yield return null;

			if( m_ServerRAResult.recive &&
				m_ServerRAResult.success ) break;
		}
	}

	/// <summary>
	/// Shows the completion popup, then applies the cached HTTP_BuyClass reply. For example, 120
	/// trophies with remainTrophyCnt 90 gives useTrophy 30, and the local trophy count becomes 90.
	/// </summary>
	private void CompleteBuyClassServer()
	{
		Loading.ReleaseObject();

		PopUp popup = PopUp.Create( PopUp.eStyle.Done, this.gameObject, string.Empty, string.Empty, "BuyComplete" );

		HTTP_BuyClass serverData = (HTTP_BuyClass) HTTP_Recv.instance.GetRecvData( "HTTP_BuyClass" );

		long useTrophy = PlayerDataBase.instance.trophyCount - serverData.remainTrophyCnt;
		PlayerDataBase.instance.trophyCount = serverData.remainTrophyCnt;

		string CarName = string.Empty;
		// This mapping must match the car names in BuyPackageOk. An unmatched selection leaves
		// CarName empty.
		switch(selectPackage)
		{
		case EventPackage.eSelectType.Package9:		CarName = "McLaren"; break;
		case EventPackage.eSelectType.Package10:	CarName = "Falcon"; break;
		case EventPackage.eSelectType.Package11:	CarName = "Choper"; break;
		case EventPackage.eSelectType.Package12:	CarName = "Ne88"; break;
		case EventPackage.eSelectType.Package13:	CarName = "Mustang"; break;
		case EventPackage.eSelectType.Package14:	CarName = "GTR"; break;
		case EventPackage.eSelectType.Package15:	CarName = "Hummer"; break;
		}

		CarDynamicData Data = CarInfoManager.instance.GetCarDataByName( CarName );

		// When no car is found, the class data update and its log are skipped, but the popup still
		// closes.
		if( Data != null )
		{
			CarInfoManager.UpdateServerData( serverData, Data );
			Generic_HTTP_Log.CarBuyDirectClass(Data.index, "S", useTrophy, serverData.remainTrophyCnt);
		}

		OnExit();
	}

	/// <summary>
	/// Opens the gold shop and closes this popup.
	/// </summary>
	private void BuyGoldOk()
	{
		GoldMain.Create();
		OnExit();
	}

	/// <summary>
	/// Opens the trophy shop for the current account and closes this popup.
	/// </summary>
	private void BuyTrophyOk()
	{
		ShopTrophy.Create( HTTP.instance.accountSeq );
		OnExit();
	}

	//------------------------------------------------------------------*/
	private void OnExit()
	{
		// The result is sent before ReleaseObject, because releasing destroys this object.
		SendResult( PopupResult.eResultType.Done );
		ReleaseObject();
	}
}
