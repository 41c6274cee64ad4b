/*
 * Shows last week's ranking popup and collects the weekly reward. Create closes any earlier popup,
 * places the prefab under the object tagged "Popup", and then CreateScrollList adds the list and
 * starts PrepareProcess at once. PrepareProcess requests the previous week's ranks and has
 * CRSystem store them. It then fills the list from that data and requests the reward, but stops
 * early if the rank request fails. One live instance is kept in ms_Instance, and both
 * ReleaseObject and OnExit destroy it immediately.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LastWeekRankBG : PopupBase
{
	/// <summary>
	/// Each of the four OnServer handlers below sets this to true, on success and on failure alike.
	/// </summary>
	protected bool m_ReciveServer = false;


	public GameObject lastWeekRankScrollList_Obj = null;
	/// <summary>
	/// CreateScrollList finds this in the spawned list prefab. PrepareProcess uses it, so it must
	/// be set before that coroutine starts.
	/// </summary>
	private LastWeekRankScrollList lastWeekRankScrollList = null;

	
	private static LastWeekRankBG ms_Instance = null;
	
	public static LastWeekRankBG Create( PopupStd.ResultHandle resultHandle )
	{
		// Destroys any popup still open, so ms_Instance only ever refers to the newest one.
		ReleaseObject();

		GameObject newPopup = MonoBehaviour.Instantiate( Resources.Load("UI/Prefabs/LastWeekRankBG") ) as GameObject;

		GameObject popupRoot = GameObject.FindGameObjectWithTag( "Popup" );
		
		// If no object is tagged "Popup", the new popup stays where Instantiate put it, with the
		// prefab's own transform.
		if( popupRoot != null )
		{
			newPopup.transform.parent = popupRoot.transform;
			newPopup.transform.localPosition = new Vector3(0,0,-40);
			newPopup.transform.localRotation = Quaternion.identity;
			newPopup.transform.localScale = Vector3.one;
		}
		
		ms_Instance = newPopup.GetComponent< LastWeekRankBG >();
	
		ms_Instance.m_ResultHandle = resultHandle;		
		
		// Starts the network sequence right away, so the caller gets the instance back while the
		// requests are still running.
		ms_Instance.CreateScrollList();
		
		return ms_Instance;
	}

	IEnumerator PrepareProcess()
	{
		// The loop body runs once; the breaks only give an early way out when a step fails.
		while(true)
		{
			ResponseResult stepResult = new ResponseResult();

			yield return StartCoroutine(ReqeustPrevWeekRank(stepResult));

			// On failure ReqeustPrevWeekRank has already shown the error, so the list is not built
			// and no reward is requested.
			if(!stepResult.isSuccess){ break; }
			
			
			// 「先週の順位」のランキング表示
			CRSystem.instance.SetPrevRankData();
			// This must run after SetPrevRankData, because the list reads the data that call
			// prepares.
			lastWeekRankScrollList.CreateLastWeekRank();
			
			// Popupを表示し、Serverと通信してPopup閉じる
			yield return StartCoroutine(ReciveLastWeekReward());

			break;
		}
	}

	void _CreateTestLastWeekData()
	{
		CRSystem.instance.MakeEditorModePrevRankDataList();
	}



//***** 順位リクエスト *****////
	
	IEnumerator ReqeustPrevWeekRank( ResponseResult stepResult )
	{
		// The loading indicator covers the whole dispatch and is released before any error popup
		// is shown.
		Loading.Create( "ReqeustPrevWeekRank" );

		ODGetPrevWeekRankListCommand command = OANetCommand.MakeInstance< ODGetPrevWeekRankListCommand >();
		command.Init();
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		
		// The result is copied out before DestroyInstance, and the command is not touched after
		// that.
		ResponseResult result = command.responseResult;
		command.DestroyInstance();

		Loading.ReleaseObject();
		
		if(result.isSuccess)
		{
			stepResult.InitSuccess();
		}
		else
		{
			stepResult.InitFail( result.errorCode );
			
			// The server error code is passed as the popup's message key, with no title or body
			// text.
			PopUp.Create( PopUp.eStyle.Done, null, string.Empty, string.Empty, result.errorCode );
		}
	}
//***** 順位リクエスト *****////	
	
	
	
	
//***** 報酬受信 *****////
	
	IEnumerator ReciveLastWeekReward()
	{
		Loading.Create( "ReciveLastWeekReward" );
		
		ODGetPrevWeekRankRewardCommand command = OANetCommand.MakeInstance< ODGetPrevWeekRankRewardCommand >();
		command.Init();
		yield return StartCoroutine(ODNetCommandDispatcher.instance.DispatchSync(command));
		
		ResponseResult result = command.responseResult;
		command.DestroyInstance();
		
		Loading.ReleaseObject();
		
		if(result.isSuccess)
		{
			HTTP_GetPrevRankReward reward = (HTTP_GetPrevRankReward)HTTP_Recv.instance.GetRecvData( "HTTP_GetPrevRankReward" );
			// A reward message is shown only for rank values 0, 1 or 2. Any other rank, including
			// a negative one, ends the step without a popup.
			if( 0 <= reward.rank && reward.rank < 3 )
			{
				PopUp.Create(
					PopUp.eStyle.Done			// OK
					, null					// sprite
					, string.Empty			// title message
					, string.Empty			// body message
					, "rewardMent" // body message nguiKey
					);
			}
		}
		else 
		{
			// Two known error codes get their own message keys and a 24 by 24 label size. Any
			// other code is itself used as the message key.
			if(result.errorCode == "SVC_8012")
			{
				PopUp popUp = PopUp.Create(
					PopUp.eStyle.Done			// OK
					, null					// sprite
					, string.Empty			// title message
					, string.Empty			// body message
					, "PrevWeekAlreadyReward" // body message nguiKey
					);
				
				popUp.SetLabelSize( 24, 24 );
			}
			else if(result.errorCode == "SVC_8013")
			{
				PopUp popUp = PopUp.Create(
					PopUp.eStyle.Done			// OK
					, null					// sprite
					, string.Empty			// title message
					, string.Empty			// body message
					, "NotRewardUser" // body message nguiKey
					);
				
				popUp.SetLabelSize( 24, 24 );
			}
			else
			{
				PopUp.Create(
					PopUp.eStyle.Done			// OK
					, null					// sprite
					, string.Empty			// title message
					, string.Empty			// body message
					, result.errorCode // body message nguiKey
					);
			}				
		}
	}
	
//***** 報酬受信 *****////	
	
	
	
	void CreateScrollList()
	{
		GameObject scrollList = MonoBehaviour.Instantiate( lastWeekRankScrollList_Obj ) as GameObject;
		// Parented to this popup, so destroying the popup also removes the list.
		scrollList.transform.parent = this.transform;
		scrollList.transform.localPosition = new Vector3(0, 186, 0);
		scrollList.transform.localScale = new Vector3(1,1,1);
		
		// Searches the spawned object and its children, so the list script may sit below the
		// prefab's root.
		lastWeekRankScrollList = scrollList.GetComponentInChildren<LastWeekRankScrollList>();
		
		// Started by name only after lastWeekRankScrollList is assigned above, because
		// PrepareProcess needs it.
		StartCoroutine("PrepareProcess");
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
	
	
	public void OnExit()
	{
		// The result is sent first, because ReleaseObject destroys this object at once.
		SendResult( PopupResult.eResultType.Done, null );		
	
		ReleaseObject();
	}
	
//***** 通信戻り *****////	
	
	void OnServerPrevRankComplelte()
	{
		// Each handler sets the flag and logs only when the debug log switch in Glocalization's
		// spec is on.
		m_ReciveServer = true;

		if( Glocalization.instance.spec.isDebugLog == true )
		{
			Debug.Log("LastWeek Debuging  : OnServerPrevRankComplelte");
		}
	}
	
	void OnServerGetPrevRankFail()
	{
		m_ReciveServer = true;

		if( Glocalization.instance.spec.isDebugLog == true )
		{
			Debug.Log("LastWeek Debuging  : OnServerGetPrevRankFail");
		}
	}		




	void OnServerPrevRankRewardComplelte()
	{
		m_ReciveServer = true;

		if( Glocalization.instance.spec.isDebugLog == true )
		{
			Debug.Log("LastWeek Debuging  : OnServerPrevRankRewardComplelte");
		}
	}
	
	void OnServerPrevRankRewardFail()
	{
		m_ReciveServer = true;
		
		if( Glocalization.instance.spec.isDebugLog == true )
		{
			Debug.Log("LastWeek Debuging  : OnServerPrevRankRewardFail");
		}
	}			

//***** 通信戻り *****////	
	
}
