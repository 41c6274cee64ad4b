/*
 * Shows a purchase popup for one store item and, once the purchase succeeds, refreshes the user's
 * data from the server. Create tears down any earlier popup, instantiates the prefab under the
 * object tagged "Popup", and keeps it as the single live instance with the caller's result handle.
 * Awake looks up the item's store data, and BuyOk starts a coroutine. The coroutine runs the
 * billing purchase behind a loading indicator. On failure it shows an error popup and waits for it
 * to close; on success it fetches user info. Both paths finish in OnExit, which reports a result
 * and destroys the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using static PopupStd;

public class BuyUserRebuy : PopupBase
{
    //-----------------------------------------------------------------------    
    // CLASS
    //-----------------------------------------------------------------------
    //-----------------------------------------------------------------------
    // VARIABLES
    //-----------------------------------------------------------------------
	
	protected ePacketState      m_ePacketState;
	/// <summary>
	/// Filled in Awake; its itemName is what DoPurchaseAndExit hands to the billing purchase.
	/// </summary>
	protected StorePayData      m_StorePayData;
	public enum ePacketState
	{
		None = 0,
		Success,
		Retry,
		Fail,
		
		MaxCount,
	};
	
	/// <summary>
	/// Holds the one live popup; Create and ReleaseObject keep it in step with the scene object.
	/// </summary>
	static BuyUserRebuy ms_Instance = null;
	
	public static BuyUserRebuy Create(ResultHandle resultHandle)
	{
		// Removes any existing popup first, so a second Create replaces the old one instead of
		// stacking another on top.
		ReleaseObject();

		GameObject obj;
		GameObject parent;
		obj = (GameObject)GameObject.Instantiate(Resources.Load("UI/Prefabs/BuyUserRebuy"));
		parent = GameObject.FindGameObjectWithTag("Popup");		
		
		// Without a "Popup"-tagged object, the new popup stays at the scene root with the prefab's
		// own transform.
		if(parent != null)
		{
			obj.transform.parent = parent.transform;
			obj.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
		}
		
		// Assumes the prefab carries this component; the next line would fail on a null result.
		ms_Instance = obj.GetComponent<BuyUserRebuy>();
		
		ms_Instance.m_ResultHandle = resultHandle;		
		
		return ms_Instance;
	}
	
	//-----------------------------------------------------------------------
	void Awake()
	{	
		// Awake runs inside Instantiate in Create, so the store data is ready before any button
		// callback can reach DoPurchaseAndExit.
		m_StorePayData = StorePayDataBase.instance.GetDataByItemCode(StorePayDataBase.eItemCode.Event_BuyUserRebuy);
		
		if(null == m_StorePayData)
		{
			Debug.LogError("not exist eItemCode.Event_BuyUserRebuy in StorePayDataBase.");
			// Execution continues after the break, leaving m_StorePayData null.
			Debug.DebugBreak();
		}
	}
	
	//-----------------------------------------------------------------------
	public static void ReleaseObject()
	{
		if(ms_Instance == null)
			return;
		
		// DestroyImmediate removes the object at once, so a Create in the same frame cannot find
		// the old popup.
		DestroyImmediate( ms_Instance.gameObject );
		ms_Instance = null;
	}

	//-----------------------------------------------------------------------
	// CALLBACK
	//-----------------------------------------------------------------------
	
	void OnExit()
	{
		// The result goes out before ReleaseObject destroys this object.
		SendResult(PopupResult.eResultType.Cancel);
		ReleaseObject();
	}
	
	//-----------------------------------------------------------------------
	void BuyOk()
	{
		// The coroutine runs on this popup's object, so it stops if the popup is destroyed first.
		StartCoroutine( DoPurchaseAndExit() );
	}
	
	//-----------------------------------------------------------------------
	System.Collections.IEnumerator DoPurchaseAndExit()
	{
		// The do/while(false) lets either branch break out to the single OnExit call below.
		do 
		{
			Loading.Create( "PurchaseAndExit" );
			
			BillingProcessor BillingProcessor = BillingProcessor.MakeInstance();
			
			yield return StartCoroutine( BillingProcessor.PurchaseProcess( m_StorePayData.itemName ) );
			
			// The result is copied out before the processor instance is discarded.
			ResponseResult processorResult = BillingProcessor.result;
			
			BillingProcessor.DestroyInstance();
			
			// The loading indicator is cleared before the error popup or the user-info request
			// shows its own.
			Loading.ReleaseObject();
			
			if(processorResult.isSuccess == false)
			{										
				BillingProcessorErrorData errorData = processorResult.GetResultData<BillingProcessorErrorData>();
				
				ResponseSyncReciver popupReciver = ResponseSyncReciver.MakeInstance();
				
				Vector3 vPopupPos = new Vector3( 0.0f, 0.0f, -100.0f );
				PopUp.CreateByHandle( vPopupPos, PopUp.eStyle.Done, popupReciver.responseHandle, "Done", string.Empty, errorData.errorCode);			
				
				// Blocks until the user closes the error popup, and only then exits.
				yield return StartCoroutine( popupReciver.WaitForRecive() );
				popupReciver.DestroyInstance();
				break;
			}
			
			yield return StartCoroutine(WaitForGetUserInfo());
			break;
		}
		while(false);
		// This is reached on both success and failure; ReleaseObject in OnExit destroys this
		// object, which ends the coroutine.
		OnExit();
	}	
	
	//------------------------------------------------------ ----------------
	System.Collections.IEnumerator WaitForGetUserInfo()
	{
		// User Info
		NetQuery.UserInfo userInfo = new NetQuery.UserInfo();
		userInfo.Build();	
		
		NetDispatcherResult dispatcherResult = new NetDispatcherResult();
		Loading.Create("WaitForGetUserInfo");
		// DispatchSync yields until the request finishes and writes its outcome into
		// dispatcherResult.
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(userInfo, dispatcherResult));
		Loading.ReleaseObject();
		
		if(dispatcherResult.isSuccess == true) {
			NetRecive.UserInfo recivePacket	= dispatcherResult.GetReciveData<NetRecive.UserInfo>();
			
			CRSystem.instance.SetUserInfo( recivePacket, false );
		}		
		else 
		{
			// A failed refresh offers a restart, and the popup still closes through OnExit
			// afterwards.
			RebootApplicationPopup.Create();
		}			
	}	
	
}
