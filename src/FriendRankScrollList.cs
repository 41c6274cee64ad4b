/*
 * Builds the friend ranking as a grid of pooled rows from CRSystem's current rank data, spread
 * over frames. CreateRank first sends the old rows back to the queue pool. It then makes or reuses
 * one row per record and finally sets m_IsUpdateClipping. From then on, Update shows rows near the
 * panel's visible range each frame and hides those far from it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendRankScrollList : MonoBehaviour
{
	/// <summary>
	/// Exposed through isDoingCreateRank so callers can tell that a build is still running.
	/// </summary>
	private bool m_IsDoingCreateRank = false;
	private bool m_IsUpdateClipping = false;
	
	public GameObject friendRankScrollUnit;
	public GameObject friendRankScrollContentsUnit;

	private List<FriendRankScrollLayerUnit> rankUnitList = new List<FriendRankScrollLayerUnit>();
	
    protected Queue<FriendRankScrollLayerUnit> m_ScrollUnitPool = new Queue<FriendRankScrollLayerUnit>();

	public bool isDoingCreateRank
	{
		get{ return m_IsDoingCreateRank; }
	}
	
	public void InitRank()
	{
		m_IsUpdateClipping = false;
		
		GetComponent<UIGrid>().transform.localPosition = new Vector3(0.0f,0.0f,0.0f);
	}
	
	public IEnumerator CreateRank()
	{
		m_IsDoingCreateRank = true;
		// Clipping stays off while the build runs, so Update never works on a half-built list.
		m_IsUpdateClipping = false;
		
		Loading.Create("CreateRank");

		while(true)
		{
			RemoveRankUnitList();
			
			System.Collections.Generic.List<CRSystem.RankData> rankDataList = CRSystem.instance.GetCurrentRankDataList();
			
			int yieldStep = 0;
			for(int i = 0; i < rankDataList.Count; ++i)
			{
				_MakeUnitAndSet(rankDataList[i]);
				
				// Yields after every 20 rows: 45 records yield after rows 20 and 40, so the build
				// spans three frames.
				if( ++yieldStep >= 20 )
				{
					yieldStep = 0;
					yield return null;
				}
			}
			break;
		}
		
		// Releases the loading indicator created at the start, then allows clipping again.
		Loading.ReleaseObject();
		m_IsUpdateClipping = true;
		m_IsDoingCreateRank = false;
	}

	private FriendRankScrollLayerUnit _MakeUnitAndSet(CRSystem.RankData rankData)
	{
		FriendRankScrollLayerUnit unit = MakeRankUnit();
		rankUnitList.Add(unit);
		NNUtil.SetActive(unit.gameObject, true);
		unit.Set(rankData, friendRankScrollContentsUnit);

		// The grid is repositioned after every add, so the positions that Clipping reads are
		// current.
		GetComponent<UIGrid>().Reposition();
		
		return unit;
	}
	
	public void RemoveRankUnitList()
	{
        foreach (FriendRankScrollLayerUnit unit in rankUnitList)
        {
            unit.Clear();
            // Rows are cleared and pooled rather than destroyed; MakeRankUnit takes them back
            // first.
            m_ScrollUnitPool.Enqueue(unit);
        }

		rankUnitList.Clear();
	}
	
	private FriendRankScrollLayerUnit MakeRankUnit()
	{
		FriendRankScrollLayerUnit rankScrollUnit = null;

        if( m_ScrollUnitPool.Count != 0 )
		    rankScrollUnit = m_ScrollUnitPool.Dequeue();
		
		// When the pool is empty, a new row is made and kept inactive until _MakeUnitAndSet
		// activates it.
		if (rankScrollUnit == null)
        { 
            GameObject clone = Instantiate(friendRankScrollUnit) as GameObject;
            clone.name = "FriendRankScrollLayerUnit";
            rankScrollUnit = clone.GetComponent<FriendRankScrollLayerUnit>();
            NNUtil.SetActive(rankScrollUnit.gameObject, false);
        }

        // Reparenting is needed because Clear detached pooled rows from this grid.
        NNUtil.SetParent(rankScrollUnit.gameObject, gameObject, true);
		
		return rankScrollUnit;
    }
	
	void Update () 
	{
		if( m_IsUpdateClipping )
		{
			// clipRange comes from the parent UIPanel; Clipping uses y as the centre and w as the
			// height.
			Vector4 clipRange = this.transform.parent.GetComponent<UIPanel>().clipRange;
			Clipping(clipRange, rankUnitList);
		}
	}

	private void Clipping(Vector4 _clipRange, List<FriendRankScrollLayerUnit> _unitList)
    {
        float _cellHeight = GetComponent<UIGrid>().cellHeight;

        foreach (FriendRankScrollLayerUnit unit in _unitList)
        {
            // A row is hidden when its local y lies more than 1.5 × w from the centre; e.g. centre
            // 0 and w 400 hide rows beyond ±600. Rows inside that band reach DoActive, which
            // builds their content on first use.
            if (_clipRange.y + _clipRange.w*1.5f < unit.transform.localPosition.y || _clipRange.y - _clipRange.w * 1.5f > unit.transform.localPosition.y)
            {
                unit.DoDeactive();
            }
            else if (_clipRange.y + _clipRange.w * 1.5f > unit.transform.localPosition.y || _clipRange.y - _clipRange.w * 1.5f < unit.transform.localPosition.y)
            {
                unit.DoActive();
            }
        }
    }

	protected void StopStringPannel()
	{
		// Stops the parent's spring motion, if it has one; without a SpringPanel nothing happens.
		SpringPanel springPanel = gameObject.transform.parent.GetComponent<SpringPanel>();
		if( springPanel == null )
			return;
		
		springPanel.enabled = false;
	}
}
