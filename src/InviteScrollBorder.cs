/*
 * Recycles a small pool of invite rows over a longer friend list, so the scroll view needs at most
 * view count plus two rows. InitBorder stores the shared row list, the friend data and the visible
 * row count. It turns on per-frame checking only when there are more friends than that pool. Each
 * Update widens the clip panel's range into a border. CheckUnit then moves a row that has left the
 * border to the opposite end, rotates the list to match and loads the next or previous friend into
 * that row. FocusUnit moves the data window to a chosen rank and reloads every row where it
 * stands.
 */
using UnityEngine;
using System.Collections.Generic;

public class InviteScrollBorder : MonoBehaviour
{
	/// <summary>
	/// Widened clip range: x,y is the centre and z,w the size, the same box OnDrawGizmos draws.
	/// </summary>
	private Vector4 m_BorderRange;
	/// <summary>
	/// Data indices shown by the top and bottom rows of the pool; they move together, so last stays
	/// first plus view count plus one.
	/// </summary>
	private int m_FirstUnitIndex;
	private int m_LastUnitIndex;

	private int m_CurrentViewUnitNumber;

	private UIPanel m_Clipping_Panel;
	private UIGrid m_Grid;

	private bool m_IsInitBorder;
	private bool m_IsUpdateBorder;

	// 초대 유저 리스트와 서버 파라미터.
	private List<InviteScrollUnit> m_UnitList;
	private List<SocialPlatformData.SocialPlatformNoneAppFriendData> m_UnitDataList;

	// 클리핑 영역을 넘어서면 다음 유저를 생성하기 위해 바운더리 설정, 초기화.
	public void InitBorder(List<InviteScrollUnit> _UnitList,
						List<SocialPlatformData.SocialPlatformNoneAppFriendData> _unitDataList,
						int _currentViewUnitNum)
	{
		m_UnitList = _UnitList;
		m_UnitDataList = _unitDataList;
		m_CurrentViewUnitNumber = _currentViewUnitNum;

		m_FirstUnitIndex = 0;
		// With a view count of 4 the pool holds up to 6 rows, so the bottom row starts on friend
		// index 5.
		m_LastUnitIndex = _currentViewUnitNum + 1;

		m_Clipping_Panel = this.transform.parent.GetComponent<UIPanel>();
		m_Grid = this.GetComponent<UIGrid>();
		
		m_IsUpdateBorder = false;
		m_IsInitBorder = true;

		// When every friend has a row the rows are never recycled.
		if(_unitDataList.Count <= _currentViewUnitNum + 1)
		{
			return;
		}

		m_IsUpdateBorder = true;
	}
	
	
	// 클리핑 영역 외 바운더리 설정.
	private void SetBorderRange()
	{
		m_BorderRange = m_Clipping_Panel.clipRange;
		// Adds 1.5 cells above and below: a 400-high clip with 100-high cells gives w 700, so a
		// row must be more than 350 from the centre to count as outside.
		m_BorderRange.w = m_BorderRange.w + (m_Grid.cellHeight * 3);
	}
	
	
	// 바운더리 체크.
	void Update()
	{
		if(!m_IsInitBorder)
		{
			return;
		}

		if(!m_IsUpdateBorder)
		{
			return;
		}

		// Rebuilt every frame so CheckUnit compares against the panel's current clip range.
		SetBorderRange();

		CheckUnit();
	}

	
	// 유저 순번에 따른 파라미터로 유저 갱신.
	private void SetUnitData()
	{
		// The bound is the pool size, not the data count; row i gets friend i plus
		// m_FirstUnitIndex.
		for(int i = 0; i < SetUnitCount(m_UnitDataList.Count); i++)
		{
			m_UnitList[i].Init(m_UnitDataList[i + m_FirstUnitIndex]);
		}
	}


	// 유저 코드로 마지막 유저 갱신.
	private void SetLastUnit()
	{
		m_UnitList[m_CurrentViewUnitNumber + 1].Init(m_UnitDataList[m_LastUnitIndex]);
	}


	// 유저 코드로 첫 유저 갱신.
	private void SetFirstUnit()
	{
		m_UnitList[0].Init(m_UnitDataList[m_FirstUnitIndex]);
	}
	
	
	// 선택 유저의 순번으로 유저를 생성.
	public void FocusUnit(bool _FocusFlag, int _FocusRankNumber)
	{
		if(!m_IsInitBorder)
		{
			return;
		}
		
		// _FocusFlag true일 경우 _FocusRankNumber 로 유저 리스트 갱신.
		if(_FocusFlag)
		{
			// Puts the focused rank two rows below the top: with 20 friends, rank 10 gives first
			// index 8. Ranks up to 3 start at 0. A rank past the end starts at count minus view
			// count. A rank equal to count minus one matches no branch and keeps the current first
			// index.
			if(_FocusRankNumber > 3 && _FocusRankNumber < m_UnitDataList.Count - 1)
			{
				m_FirstUnitIndex = _FocusRankNumber - 2;
			}
			else if(_FocusRankNumber <= 3)
			{
				m_FirstUnitIndex = 0;
			}
			else if(_FocusRankNumber > m_UnitDataList.Count - 1)
			{
				m_FirstUnitIndex = m_UnitDataList.Count - m_CurrentViewUnitNumber;
			}

			// Keeps a full pool of data behind the rows: with 20 friends and a 6-row pool the
			// first index is clamped to 0..14, so rank 25 gives 16, then 14, and last becomes 19.
			m_FirstUnitIndex = Mathf.Max(0, Mathf.Min(m_FirstUnitIndex, m_UnitDataList.Count - SetUnitCount(m_UnitDataList.Count)));
			m_LastUnitIndex = m_FirstUnitIndex + m_CurrentViewUnitNumber + 1;
		}
		
		// With the flag false the current indices are reapplied and all rows reloaded;
		// InviteScrollList.Init fills the rows this way right after InitBorder.
		SetUnitIndex(m_FirstUnitIndex, m_LastUnitIndex);
		
		SetUnitData();
	}
	
	
	// 유저를 가진 인덱스 초기화.
	private void SetUnitIndex(int _FirstIndex, int _LastIndex)
	{
		m_FirstUnitIndex = _FirstIndex;
		m_LastUnitIndex = _LastIndex;
	}
	
	
	// 클리핑 바운더리 넘어서면 위치 변경, 유저 데이터 갱신.
	private void CheckUnit()
	{
		Vector3 FirstUnitPos = m_UnitList[0].transform.localPosition;
		
		if(FirstUnitPos.y > m_BorderRange.y + m_BorderRange.w / 2)
		{
			// Moving on needs index m_LastUnitIndex plus one to exist: with 20 friends scrolling
			// stops once the bottom row shows index 19.
			if(m_LastUnitIndex + 2 > m_UnitDataList.Count)
			{
				return;
			}

			// The row is moved and rotated to the end before the indices advance, so SetLastUnit
			// loads the new last index into the row that just moved.
			ChangeUnit( true );

			SetUnitIndex(++m_FirstUnitIndex, ++m_LastUnitIndex);

			SetLastUnit();
		}
		else if(m_UnitList[m_CurrentViewUnitNumber + 1].transform.localPosition.y < m_BorderRange.y - m_BorderRange.w / 2)
		{
			// Row 0 already shows friend 0, so there is nothing above to recycle into.
			if(m_FirstUnitIndex <= 0)
			{
				return;
			}

			ChangeUnit( false );

			SetUnitIndex(--m_FirstUnitIndex, --m_LastUnitIndex);
			
			SetFirstUnit();
		}
	}


	// 유저 수정.
	private int SetUnitCount(int _ListCount)
	{
		int ListCount = _ListCount;

		// Pool size: with view count 4, 3 friends give 3 rows, 5 give 5 and 10 give 6.
		if(ListCount <= m_CurrentViewUnitNumber)
		{
			return ListCount;
		}

		return Mathf.Min(ListCount, m_CurrentViewUnitNumber + 2);
	}


	// 클리핑 바운더리 넘어선 유저 변경 부분.
	private void ChangeUnit(bool _TrueUpAndFalseDown)
	{
		if(_TrueUpAndFalseDown)
		{
			Vector3 FirstUnitPos = m_UnitList[0].transform.localPosition;
			// Shifts by the whole pool height: view count 4 with 100-high cells drops the row 600,
			// to just below the current bottom row.
			FirstUnitPos.y += -((m_CurrentViewUnitNumber + 2) * m_Grid.cellHeight);
			m_UnitList[0].transform.localPosition = FirstUnitPos;
			
			// Rotation keeps index 0 as the top row; InviteScrollList holds this same list object
			// and sees the new order.
			m_UnitList.Add(m_UnitList[0]);
			m_UnitList.RemoveAt(0);
		}
		else
		{
			Vector3 LastUnitPos = m_UnitList[m_CurrentViewUnitNumber + 1].transform.localPosition;
			LastUnitPos.y += (m_CurrentViewUnitNumber + 2) * m_Grid.cellHeight;
			m_UnitList[m_CurrentViewUnitNumber + 1].transform.localPosition = LastUnitPos;
			
			// Moves the last element to the front: [A,B,C,D] becomes [D,C,B,A], then [C,B,A,D],
			// then [D,A,B,C].
			m_UnitList.Reverse();
			m_UnitList.Add(m_UnitList[0]);
			m_UnitList.RemoveAt(0);
			m_UnitList.Reverse();
		}
	}

	
	// 에디터 상에서 클리핑 바운더리 확인용.
	private void OnDrawGizmos()
	{
		// Drawn in this object's local space because of the matrix set below.
		Vector3 boundPos = new Vector3(m_BorderRange.x, m_BorderRange.y, 0);
		Vector3 boundSize = new Vector3(m_BorderRange.z, m_BorderRange.w, 0);

		Gizmos.color = Color.red;
		Gizmos.matrix = transform.localToWorldMatrix;
		Gizmos.DrawWireCube(boundPos, boundSize);
	}
}
