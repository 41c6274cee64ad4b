/*
 * Shows the rival chase event's goal list: each goal's item amount and required win count, the
 * player's own win count, and a check mark on every goal already reached. Create passes
 * PlayerDataBase's win count to Init. Init fills the labels through UISetting and CheckMyPos, then
 * CheckEvent looks up the entry for that exact count. All values come from EventDataBase's
 * eventRivalChaseDataBase; if it is null, an error is logged and nothing is filled in.
 */
using UnityEngine;
using System;

public class RivalChaseEventPop : PopupBase
{
	private EventRivalChaseData m_CurrentRewardData = null;

	/// <summary>
	/// MaxCount, 5, is the number of goal rows UISetting fills, so the label arrays need at least
	/// five entries.
	/// </summary>
	private enum eGoalItems
	{
		turbo,
		oneShot,
		bestOil,
		emergency,
		gold,
		MaxCount
	};

	public UILabel[] itemCountLabels;
	public UILabel[] goalCountLabels;
	public UILabel myPosLabels;
	
	public UISprite[] goalBackSprites;
	public UISprite[] goalCheckSprites;
	
	private static RivalChaseEventPop ms_Instance = null;
	
	public static RivalChaseEventPop Create( PopupStd.ResultHandle resultHandle )
	{
		ReleaseObject();

		GameObject newPopup = MonoBehaviour.Instantiate( Resources.Load("UI/Prefabs/RivalChaseEventPopup") ) as GameObject;

		GameObject popupRoot = GameObject.FindGameObjectWithTag( "Popup" );
		
		if( popupRoot != null )
		{
			newPopup.transform.parent = popupRoot.transform;
			newPopup.transform.localPosition = new Vector3(0,0,-5);
			newPopup.transform.localRotation = Quaternion.identity;
			newPopup.transform.localScale = Vector3.one;
		}
		
		ms_Instance = newPopup.GetComponent< RivalChaseEventPop >();
		
		ms_Instance.m_ResultHandle = resultHandle;

		ms_Instance.Init( PlayerDataBase.instance.winRivalCount);
		
		return ms_Instance;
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

	private void UISetting(int rivalWinCount)
	{
		
		m_CurrentRewardData = null;

		if( EventDataBase.instance.eventRivalChaseDataBase == null )
		{
			Debug.LogError("EventDataBase is NULL");
			return ;
		}
		
		
		// Reads entries by index 0 to 4, matching the order of the eGoalItems rows.
		for(int i=0; i<(int)eGoalItems.MaxCount; ++i)

		{
			
			m_CurrentRewardData = EventDataBase.instance.eventRivalChaseDataBase.GetDataByIndex( i );

			itemCountLabels[i].text = m_CurrentRewardData.param.ToString();
			goalCountLabels[i].text = m_CurrentRewardData.rivalWinCount.ToString() + Localization.instance.Get("RivalCount");
		}
		
		// Not reached when the database is null, so the player's count and check marks are then
		// left untouched.
		CheckMyPos( rivalWinCount );
	}

	
	private void CheckEvent(int rivalWinCount)
	{
		m_CurrentRewardData = null;

		if(EventDataBase.instance.eventRivalChaseDataBase == null)
		{
			Debug.LogError("DB is Null");
			return;
		}
		
		// GetData is given the win count itself, not an index. When it returns null, no entry is
		// stored and the method ends.
		m_CurrentRewardData = EventDataBase.instance.eventRivalChaseDataBase.GetData( rivalWinCount );
		if( m_CurrentRewardData == null )
		{
			return;
		}
		
		switch( m_CurrentRewardData.prizeType )
		{
			case EventRivalChaseDefines.eRivalPrizeType.Turbo:

				break;
			case EventRivalChaseDefines.eRivalPrizeType.OneShot:
				
				break;
			case EventRivalChaseDefines.eRivalPrizeType.BestOil:
				
				break;
			case EventRivalChaseDefines.eRivalPrizeType.Emergency:
				
				break;
			case EventRivalChaseDefines.eRivalPrizeType.Gold:
				
				break;
			case EventRivalChaseDefines.eRivalPrizeType.ItemPackage:
				
				break;
			case EventRivalChaseDefines.eRivalPrizeType.Trophy:
				
				break;
		}
		
	}

	private void CheckMyPos(int rivalWinCount)
	{		
		this.myPosLabels.text = rivalWinCount.ToString() + Localization.instance.Get("RivalCount");
		
		MyPosUI( rivalWinCount );
	}

	private void MyPosUI( int rivalWinCount )
	{
		EventRivalChaseData loopData = null;
		
		// Loops over every entry in the database, not only the five goal rows, so the sprite
		// arrays must be at least DataMaxCount long. There is no null check here; this runs only
		// after UISetting has checked the database.
		for( int i=0 ; i<EventDataBase.instance.eventRivalChaseDataBase.DataMaxCount() ; i++ )
		{
			// Each goal is reset first, so a second call clears marks that no longer apply.
			NGUITools.SetActive (this.goalCheckSprites[i].gameObject, false);
			
			this.goalBackSprites[i].spriteName = "PTPOPbt1";
			
			loopData = EventDataBase.instance.eventRivalChaseDataBase.GetDataByIndex( i );
			// A goal counts as reached once the wins equal or pass its count. With goals of 3, 5
			// and 10 wins and 5 wins, the first two are checked and the third stays plain.
			if(loopData.rivalWinCount <= rivalWinCount)
			{
				NGUITools.SetActive (this.goalCheckSprites[i].gameObject, true);
				
				this.goalBackSprites[i].spriteName = "PTPOPbt0";
			}
		}
	}

	public void Init(int rivalWinCount)
	{
		UISetting( rivalWinCount );
		CheckEvent( rivalWinCount );
	}
	
	void OnGoEventPage()
	{
	}
	
	void OnExit()
	{
		SendResult( PopupResult.eResultType.Done, null );		
	
		ReleaseObject();
	}
}
