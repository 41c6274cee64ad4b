using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The roulette winners list: one row (name and date) for each prize its winner agreed to show.
/// </summary>
public class GlobalRankingProductList : MonoBehaviour
{
	public GameObject productUnit;
	public UIGrid grid;

	protected List<GameObject> m_RowList = new List<GameObject>();

	public void Init(NetRecive.GlobalRankingProductList packet)
	{
		foreach (GameObject row in m_RowList)
		{
			DestroyImmediate(row);
		}
		m_RowList.Clear();

		int count = (packet.productList == null) ? 0 : packet.productList.Length;
		for (int i = 0; i < count; ++i)
		{
			if (!packet.isAgree(i))
			{
				continue;
			}
			GameObject row = NGUITools.AddChild(grid.gameObject, productUnit);
			NGUITools.SetActive(row, true);
			UILabel[] labels = row.GetComponentsInChildren<UILabel>();
			labels[0].text = packet.GetProductName(i);
			labels[1].text = packet.GetProductGetDate(i);
			m_RowList.Add(row);
		}
		grid.Reposition();
	}
}
