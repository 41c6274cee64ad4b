/*
 * Builds the rows of last week's ranking inside a grid, from either CRSystem's previous-week rank
 * list or a time-attack ranking packet. Both builders first destroy the rows of any earlier build
 * and number the new rows 1, 2, 3 in list order. They then move friendGrid so the player's row
 * comes into view. Every row made is kept in lastWeekRankUnitList so the next build can remove it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LastWeekRankScrollList : MonoBehaviour {

	public GameObject friendRankUnit_Obj;
	public UIGrid friendGrid;
	
	/// <summary>
	/// Holds every row made by CreateRankUnit until RemoveRankUnitList destroys them.
	/// </summary>
	List<LastWeekRankScrollUnit> lastWeekRankUnitList = new List<LastWeekRankScrollUnit>();
	
	public void CreateLastWeekRank()
	{
		RemoveRankUnitList();
		
		List<CRSystem.RankData> rankList = CRSystem.instance.GetPrevRankDataList();
		
		int myRank = 0;
		CRSystem.RankData rankData = null;
	
		float gridHeight = GetComponent<UIGrid>().cellHeight;
		for( int idx = 0 ; idx < rankList.Count ; idx++ )
		{
			LastWeekRankScrollUnit unit = CreateRankUnit( idx );
			
			rankData = rankList[ idx ];
			// If no entry is the player, myRank stays 0; if several are, the last one wins.
			if( rankData.isMe == true )
			{
				myRank = idx;
			}
			
			unit.Set( rankData, idx, idx+1, false );
		}
		
		Vector3 gridPos = GetComponent<UIGrid>().transform.localPosition;
		// The grid is lowered by a fixed offset and then raised one cell height for each row
		// before the player's. With cellHeight 100 and the player at index 4, the new y is the
		// grid's y minus 72.969 plus 300.
		gridPos.y = gridPos.y - 72.969f;
		
		// シーン内のプレイヤーに合わせでスクロールする
		
		friendGrid.transform.localPosition = new Vector3(gridPos.x, gridPos.y + (myRank-1)*gridHeight, gridPos.z);
		friendGrid.repositionNow = true;
		
		// なぜがずれて表示されるので、これであってるはず。キャプチャでは気付きづらい修正。	
	}

	public void CreateLastWeekTimeAttack( NetRecive.PrevTimeAttackRanking packet )
	{
		RemoveRankUnitList();
		
		List<TimeAttackRankingUserData> userList = new List<TimeAttackRankingUserData>();
		
		for( int i = 0 ; i < packet.rankingUsers.Length ; i++ )
		{
			TimeAttackRankingUserData userData = new TimeAttackRankingUserData();
			
			// Only users whose data passes Init are listed.
			if( userData.Init( packet.GetUserId(i), packet.GetNickname(i), packet.GetRecord(i), packet.GetCarInfo(i) ) )
			{
				userList.Add( userData );

				if( userData.m_rankData.isMe == true )
				{
					// The player's stored last-week rank is the packet's rank only when the score
					// is above 0; a score of 0 stores 10 instead. This rank is read before sorting
					// and before Set renumbers the rows.
					if( 0 < userData.m_rankData.score )
					{
						CRSystem.instance.TimeAttackPlayerLastWeekRank = userData.m_rankData.rank;
					}
					else
					{
						// スコアが0は、範囲外のデータは使わない
						CRSystem.instance.TimeAttackPlayerLastWeekRank = 10;
					}
				}
			}
		}
		
		// sort
		TimeAttackRankingDataBase.instance.SortRank( userList );


		
		int myRank = 0;
		CRSystem.RankData rankData = null;
		
		float gridHeight = GetComponent<UIGrid>().cellHeight;
		for( int idx = 0 ; idx < userList.Count ; idx++ )
		{
			LastWeekRankScrollUnit unit = CreateRankUnit( idx );
			
			rankData = userList[ idx ].m_rankData;
			if( rankData.isMe == true )
			{
				myRank = idx;
			}
			
			// Passing true makes each row show its score as a time rather than a plain number.
			unit.Set( rankData, idx, idx+1, true );
		}
		
		Vector3 gridPos = GetComponent<UIGrid>().transform.localPosition;
		gridPos.y = gridPos.y - 72.969f;
		
		// シーン内のプレイヤーに合わせてスクロールする
		
		friendGrid.transform.localPosition = new Vector3(gridPos.x, gridPos.y + (myRank-1)*gridHeight, gridPos.z);
		friendGrid.repositionNow = true;
		
		// なぜがずれて表示されるので、これであってるはず。キャプチャでは気付きづらい修正。
		
		userList.Clear();
		userList = null;
	}

	
	LastWeekRankScrollUnit CreateRankUnit( int rank )
	{
		GameObject unit = MonoBehaviour.Instantiate( friendRankUnit_Obj ) as GameObject;
		
		unit.transform.parent = transform;
		unit.transform.localScale = new Vector3(1,1,1);
		unit.transform.localPosition = new Vector3(0, 0, -25);

		// Zero-padding keeps names in row order when compared as text: 9 gives "0009", which comes
		// before "0010".
		string instanceName = string.Format("{0:D4}_LastWeekRankUnit", rank );
		unit.name = instanceName;
		
		LastWeekRankScrollUnit script = unit.GetComponent<LastWeekRankScrollUnit>();

		lastWeekRankUnitList.Add( script );
		
		return script;
	}
	
	void RemoveRankUnitList()
	{
		foreach( LastWeekRankScrollUnit lastWeekRankUnit in lastWeekRankUnitList )
		{
			// DestroyImmediate removes old rows at once, so they are gone before the new rows are
			// laid out in the same frame.
			MonoBehaviour.DestroyImmediate( lastWeekRankUnit.gameObject );
		}
		
		lastWeekRankUnitList.Clear();
	}
}
