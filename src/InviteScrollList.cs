/*
 * Builds the invite list from the stored non-app friend list. It destroys any earlier rows and
 * creates a pool of row objects under the grid. That list goes to the InviteScrollBorder child,
 * which loads friend data into the rows and recycles them while scrolling. The grid then lays the
 * rows out.
 */
using UnityEngine;

public class InviteScrollList : MonoBehaviour
{
	public GameObject inviteScrollUnit;
	/// <summary>
	/// Visible row count; SetUnitCount may overwrite it, and InitBorder receives the value after
	/// that change.
	/// </summary>
	public int m_CurrentViewUnitNumber;

	private System.Collections.Generic.List<SocialPlatformData.SocialPlatformNoneAppFriendData> noappFriendList = new System.Collections.Generic.List<SocialPlatformData.SocialPlatformNoneAppFriendData>();
	private System.Collections.Generic.List<InviteScrollUnit> inviteUnitList = new System.Collections.Generic.List<InviteScrollUnit>();
	
	private InviteScrollBorder m_Border;
	private UIGrid m_Grid;

	// 리스트 초기화.
	public void Init()
	{
		if(m_Border == null)
		{
			m_Border = GetComponentInChildren<InviteScrollBorder>();
		}
		if(m_Grid == null)
		{
			m_Grid = GetComponentInChildren<UIGrid>();
		}

		// Runs before the null check, so a missing friend list leaves no rows at all.
		RemoveInviteUnitList();

		noappFriendList = SocialPlatformDataBase.instance.friendDataList.noneAppFriendList;
		if(noappFriendList == null)
		{
			return;
		}

		int UnitCount = SetUnitCount(noappFriendList.Count);

		for(int i = 0; i < UnitCount; i++)
		{
			InviteScrollUnit Unit = CreateInviteUnit(i);
		}
		
		m_Border.InitBorder(inviteUnitList, noappFriendList,
							m_CurrentViewUnitNumber);
		
		// Fills the rows from friend 0 onward using the indices InitBorder just set.
		m_Border.FocusUnit(false, 0);
		m_Grid.Reposition();
	}


	// Unit 수 정리.
	private int SetUnitCount(int _ListCount)
	{
		int ListCount = _ListCount;

		// Six friends force a view count of 4 and a pool of all six rows; otherwise view count 4
		// with 10 friends gives 6 rows and with 3 friends gives 3.
		if(ListCount == 6)
		{
			m_CurrentViewUnitNumber = 4;
			return ListCount;
		}

		if(ListCount <= m_CurrentViewUnitNumber)
		{
			return ListCount;
		}
		
		return Mathf.Min(ListCount, m_CurrentViewUnitNumber + 2);
	}


	// Unit 갯수만큼 Unit 생성, 리스트에 저장.
	private InviteScrollUnit CreateInviteUnit(int count)
	{
		GameObject unitObj = Instantiate(inviteScrollUnit) as GameObject;
		unitObj.transform.parent = m_Grid.transform;
		unitObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		unitObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		
		// Zero-padded three-digit names, e.g. 7 becomes 007_InviteUserUnit.
		string unitName = string.Format("{0:D3}_InviteUserUnit", count);
		unitObj.name = unitName;
		
		InviteScrollUnit tempInviteUnit = unitObj.GetComponent<InviteScrollUnit>();
		inviteUnitList.Add(tempInviteUnit);

		return tempInviteUnit;
	}


	//// Device별 지원 여부 확인.
	private System.Collections.Generic.List<SocialPlatformData.SocialPlatformNoneAppFriendData> CheckDevice(
				System.Collections.Generic.List<SocialPlatformData.SocialPlatformNoneAppFriendData> _noAppFriendList)
	{
		// Returns null for null input; otherwise a new list in the original order that skips null
		// entries and those whose isSupportedDevice is false.
		if( _noAppFriendList == null )
		{
			return null;
		}

		// 지원 유저만 담을 리스트.
		var supporteduserlist = new System.Collections.Generic.List<SocialPlatformData.SocialPlatformNoneAppFriendData>();
		
		for(int i = 0; i < _noAppFriendList.Count; i++)
		{
			if(_noAppFriendList[i] == null)
			{
				continue;
			}
			
			SocialPlatformData.SocialPlatformNoneAppFriendData tempFriendData = _noAppFriendList[i];
			
			if(tempFriendData.isSupportedDevice == false)
			{
				continue;
			}

			// 지원 유저만 담는 부분.
			supporteduserlist.Add(tempFriendData);
		}

		return supporteduserlist;
	}


	public void RemoveInviteUnitList()
	{
		foreach(InviteScrollUnit unit in inviteUnitList)
		{
			DestroyImmediate(unit.gameObject);
		}

		// InitBorder keeps this same list object, so clearing it also empties the border's row
		// list.
		inviteUnitList.Clear();
	}
}
