using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The players of the ranking group, one row each (rank, name, points); empty without a group.
/// </summary>
public class UIGlobalRankUserScrollList : MonoBehaviour
{
	public GameObject userUnit;
	public UIGrid grid;

	protected List<GameObject> m_RowList = new List<GameObject>();

	public void Init(List<CRSystem.RankData> userList, bool isExistGroup)
	{
		foreach (GameObject row in m_RowList)
		{
			DestroyImmediate(row);
		}
		m_RowList.Clear();

		if (!isExistGroup)
		{
			return;
		}

		foreach (CRSystem.RankData data in userList)
		{
			GameObject row = NGUITools.AddChild(grid.gameObject, userUnit);
			NGUITools.SetActive(row, true);
			UILabel[] labels = row.GetComponentsInChildren<UILabel>();
			labels[0].text = data.rank.ToString();
			labels[1].text = data.nickname;
			labels[2].text = data.score.ToString();
			m_RowList.Add(row);
		}
		grid.Reposition();
	}
}
