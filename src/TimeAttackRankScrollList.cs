/*
 * Builds the time-attack ranking rows as a pooled, lazily filled scroll list.
 * TimeAttackRankScrollList makes one layer unit per user in TimeAttackRankingDataBase, reusing
 * units that RemoveRankUnitList returned to its queue. After creation it checks every frame which
 * units lie near the visible clip area. A layer unit is a light placeholder holding its user data,
 * and it instantiates its contents prefab and fills the UI only when first activated. Clear
 * destroys those contents so the unit can go back to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimeAttackRankScrollLayerUnit : MonoBehaviour
{
	protected TimeAttackRankingUserData					m_RankData;
	protected TimeAttackRankScrollUnit					m_ContentsUnit;
	
	//prefab 참조용. 사라지지 않고 따로 관리해줘야 함.
	protected GameObject								m_ContentsUnitPrefab;
	
	protected bool					m_IsInitUpdateUI;	
	public bool						isInitUpdateUI
	{
		get		{	return m_IsInitUpdateUI;	}
		set		{	m_IsInitUpdateUI = value;	}
	}
	
	void Awake()
	{
	}

	public void Clear()
	{
		DoDeactive();
		
		m_IsInitUpdateUI = false;
		// Detached here, and MakeRankUnit reparents it under the list when it comes back out of
		// the pool.
		this.gameObject.transform.parent = null;
		m_RankData = null;
		
		if(m_ContentsUnit)
		{
			DestroyImmediate( m_ContentsUnit.gameObject );
			this.m_ContentsUnit = null;
		}
	}
	
	public void Set( TimeAttackRankingUserData data, GameObject contentsPrefab )
	{
		// Skipping identical data keeps a filled unit from being reset. After Clear, m_RankData is
		// null, so a pooled unit always accepts new data.
		if( m_RankData == data )
			return;
		
		m_ContentsUnitPrefab = contentsPrefab;
		m_RankData = data;
	}
	
	public void DoActive()
	{
		NNUtil.SetActive(this.gameObject, true); 
		MakeContentsUnit();

		// Fills the UI only on the first activation after Set. Clear resets the flag so a reused
		// unit shows its new user.
		if(m_IsInitUpdateUI == false)
		{
			UpdateUIAll();
			m_IsInitUpdateUI = true;
		}
	}
	public void DoDeactive()
	{
		NNUtil.SetActive(this.gameObject, false);
	}
	
	public void UpdateUIAll()
	{
		m_ContentsUnit.Set( m_RankData );
		m_ContentsUnit.UpdateUIAll();
	}
	
	void MakeContentsUnit()
	{
		if(m_ContentsUnit != null)
			return;
			
		var obj = Instantiate(m_ContentsUnitPrefab) as GameObject;
		obj.name = "Contents";
		m_ContentsUnit = obj.GetComponent<TimeAttackRankScrollUnit>();
		
		NNUtil.SetParent( m_ContentsUnit.gameObject, base.gameObject );
	}
}

public class TimeAttackRankScrollList : MonoBehaviour
{
	public GameObject timeAttackRankScrollUnit;
	public GameObject timeAttackRankScrollContentsUnit;
	
	private bool m_IsUpdateClipping = false;
	
	List<TimeAttackRankScrollLayerUnit> rankUnitList = new List<TimeAttackRankScrollLayerUnit>();
	protected Queue<TimeAttackRankScrollLayerUnit>     m_ScrollUnitPool = new Queue<TimeAttackRankScrollLayerUnit>();
	
	public IEnumerator CreateRank()
	{
		m_IsUpdateClipping = false;
	
		Loading.Create("CreateRank");
		
		while( true )
		{
			RemoveRankUnitList();
				
			List<TimeAttackRankingUserData> userList = TimeAttackRankingDataBase.instance.GetUserList();
			
			//여러 프레임에 걸쳐서 실행. 속도 너무 느림
			int yieldStep = 0;
			foreach( TimeAttackRankingUserData iter in userList )
			{
				TimeAttackRankScrollLayerUnit retData = _MakeUnitAndSet( iter );
				
				// Makes 20 units per frame. For example, 45 users finish over three frames,
				// yielding after the 20th and the 40th.
				if( ++yieldStep >= 20 )
				{
					yieldStep = 0;
					yield return null;
				}
			}
			
			break;
		}

		Loading.ReleaseObject();

		// Clipping starts only once every row exists, so Update never walks a half-built list.
		m_IsUpdateClipping = true;
	}
	
	TimeAttackRankScrollLayerUnit _MakeUnitAndSet( TimeAttackRankingUserData userData )
	{
		TimeAttackRankScrollLayerUnit retData = MakeRankUnit();
		
		rankUnitList.Add( retData );
		NNUtil.SetActive( retData.gameObject, true );
		
		retData.Set( userData, timeAttackRankScrollContentsUnit );
		
		this.GetComponent<UIGrid>().Reposition();
		
		return retData;
	}
	
	public void RemoveRankUnitList()
	{
		foreach( TimeAttackRankScrollLayerUnit iter in rankUnitList )
		{
			iter.Clear();
			m_ScrollUnitPool.Enqueue( iter );
		}
				
		rankUnitList.Clear();
	}
	
	TimeAttackRankScrollLayerUnit MakeRankUnit()
	{
		TimeAttackRankScrollLayerUnit l = null;
		if( m_ScrollUnitPool.Count != 0 )
		{
			l = m_ScrollUnitPool.Dequeue();
		}

		// Also covers an empty pool. New units start inactive, and _MakeUnitAndSet activates them.
		if( l == null )		l = CreateScrollUnit();
		
		NNUtil.SetParent( l.gameObject, base.gameObject );
		
		return l;
	}
	
	private TimeAttackRankScrollLayerUnit CreateScrollUnit()
	{
		var obj = Instantiate(timeAttackRankScrollUnit) as GameObject;
		obj.name = "FriendRankScrollLayerUnit";
		TimeAttackRankScrollLayerUnit unit = obj.GetComponent<TimeAttackRankScrollLayerUnit>();
		
		NNUtil.SetActive( unit.gameObject, false );
		return unit;
	}
	
	void Update()
	{
		if( m_IsUpdateClipping == true )
		{
			UIPanel panel = transform.parent.GetComponent<UIPanel>();
			Vector4 clipRange = panel.clipRange;
			
			Clipping( clipRange, rankUnitList );
		}
	}
	
	void Clipping( Vector4 _clipRange, List<TimeAttackRankScrollLayerUnit> _unitList )
	{
		float unitSizeHeight = this.GetComponent<UIGrid>().cellHeight;
		
		foreach( TimeAttackRankScrollLayerUnit iter in _unitList )
		{
			// A unit stays active while its y lies within 1.5 clip heights of the clip centre, and
			// units outside that band are deactivated. For example, centre 0 and height 400 keep
			// rows between -600 and 600.
			if( ( _clipRange.y + ( _clipRange.w * 1.5f ) <  iter.transform.localPosition.y ) ||
				( _clipRange.y - ( _clipRange.w * 1.5f ) >  iter.transform.localPosition.y ) )
			{
				iter.DoDeactive();
			}
			else if( ( _clipRange.y + ( _clipRange.w * 1.5f ) > iter.transform.localPosition.y ) ||
				( _clipRange.y  - ( _clipRange.w * 1.5f ) <  iter.transform.localPosition.y ) )
			{
				iter.DoActive();
			}
		}
	}
	
	protected void StopStringPannel()
	{
		SpringPanel sp = gameObject.transform.parent.GetComponent<SpringPanel>();
		if( sp == null )
			return;
		
		sp.enabled = false;
	}
}
