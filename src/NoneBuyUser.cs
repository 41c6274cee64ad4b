/*
 * Shows a purchase offer for the store item with code Event_NoneBuyUser and runs the purchase when
 * BuyOk is called. DoPurchaseAndExit buys the item through BillingProcessor. If the purchase
 * fails, it shows the error and waits for that popup to close; if it succeeds, it refreshes the
 * user's data from the server. Either way it then calls OnExit, which sends a Cancel result and
 * destroys the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class NoneBuyUser : PopupBase
{
	protected StorePayData m_StorePayData = null;


	public enum ePacketState
	{
		None		= 0,
		Success,
		Retry,
		Fail,
		MaxCount,
	};

	protected ePacketState m_ePacketState = ePacketState.None;
	
	
	private static NoneBuyUser ms_Instance = null;
	
	public static NoneBuyUser Create( PopupStd.ResultHandle resultHandle )
	{
		ReleaseObject();

		GameObject newPopup = MonoBehaviour.Instantiate( Resources.Load("UI/Prefabs/NoneBuyUser") ) as GameObject;

		GameObject popupRoot = GameObject.FindGameObjectWithTag( "Popup" );
		
		if( popupRoot != null )
		{
			newPopup.transform.parent = popupRoot.transform;
			newPopup.transform.localPosition = new Vector3(0,0,-5);
			newPopup.transform.localRotation = Quaternion.identity;
			newPopup.transform.localScale = Vector3.one;
		}
		
		ms_Instance = newPopup.GetComponent< NoneBuyUser >();
	
		ms_Instance.m_ResultHandle = resultHandle;		
		
		return ms_Instance;
	}
	
	void Awake()
	{
		// Looked up in Awake, which runs inside Instantiate, so the item data is ready before
		// Create returns.
		m_StorePayData = StorePayDataBase.instance.GetDataByItemCode( StorePayDataBase.eItemCode.Event_NoneBuyUser );
		
		if( m_StorePayData == null )
		{
			Debug.LogError("not exist eItemCode.Event_BuyUserRebuy in StorePayDataBase.");
			// A missing item is logged as an error and pauses the editor through Debug.DebugBreak.
			Debug.DebugBreak();
		}		
	}
	
	
	public static void ReleaseObject()
	{
		if( ms_Instance == null )
		{
			return;
		}
	
		UnityEngine.Object.DestroyImmediate( ms_Instance.gameObject );
		ms_Instance = null;
	}
	
	void OnExit()
	{
		SendResult( PopupResult.eResultType.Cancel, null );		
	
		ReleaseObject();
	}



	void BuyOk()
	{
		StartCoroutine( DoPurchaseAndExit() );
	}

//***** 処理ユニット *****////

	IEnumerator DoPurchaseAndExit()
	{
		while(true)
		{
			Loading.Create( "DoPurchaseAndExit" );

			BillingProcessor BillingProcessor = global::BillingProcessor.MakeInstance();
			yield return StartCoroutine(BillingProcessor.PurchaseProcess( m_StorePayData.itemName));
			
			// The result is read before the processor is destroyed.
			ResponseResult processorResult = BillingProcessor.result;
			BillingProcessor.DestroyInstance();
			
			Loading.ReleaseObject();
			
			if(!processorResult.isSuccess)
			{
				BillingProcessorErrorData errorData = processorResult.GetResultData<BillingProcessorErrorData>();
				
				// [PopUpの生成を同期で行う実装。ポップアップ側の戻り値を受け取ってResponseResult.を設定する]
				ResponseSyncReciver popupReciver = ResponseSyncReciver.MakeInstance();
				Vector3 vPopupPos = new Vector3( 0, 0, -100 );
				// The popup reports to popupReciver, and the wait below keeps this coroutine
				// paused until the player closes it, so OnExit runs only after that.
				PopUp.CreateByHandle( vPopupPos, PopUp.eStyle.Done, popupReciver.responseHandle, "Done", string.Empty, errorData.errorCode );
				yield return StartCoroutine(popupReciver.WaitForRecive());
				popupReciver.DestroyInstance();
				// [PopUpの生成を同期で行う実装。ポップアップ側の戻り値を受け取ってResponseResult.を設定する]
				
				break;
			}
			
			// After a successful purchase the user's data is fetched again, so CRSystem holds the
			// updated values.
			yield return StartCoroutine( WaitForGetUserInfo() );

			break;
		}



		// Reached on both the failure and success paths once the loop breaks.
		OnExit();
	}

	IEnumerator WaitForGetUserInfo()
	{
		{
			NetQuery.UserInfo task = new NetQuery.UserInfo();
			task.Build();
			
			NetDispatcherResult dispatcherResult = new NetDispatcherResult();
			
			Loading.Create( "WaitForGetUserInfo" );
			yield return StartCoroutine(NetDispatcher.instance.DispatchSync( task, dispatcherResult, true ));
			Loading.ReleaseObject();
			
			if(!dispatcherResult.isSuccess)
			{
				// サーバー通信失敗したら強制リブートする
				// UI.SERVER_FAILED_REBOOT_GAME
				RebootApplicationPopup.Create();
			}
			else
			{
				// サーバー通信成功したら、Serverから受け取ったデータを使って各種アイテムの個数を更新する
				NetRecive.UserInfo recivePacket = dispatcherResult.GetReciveData< NetRecive.UserInfo > ();

				CRSystem.instance.SetUserInfo( recivePacket, false);
			}
		}
	}
//***** シーケンス */****//	
}
