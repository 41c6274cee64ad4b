using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Premium cars sold at a discount while the event is active, one entry per car index.
/// </summary>
public class EventCarSaleDataBase : EventDataBaseBase
{
	/// <summary>
	/// A second entry for the same car is dropped with a warning.
	/// </summary>
	public void AddData(EventCarSaleData data)
	{
		if (GetData(data.carIndex) != null)
		{
			Debug.LogWarning("Same is EventCarSaleData carIndex");
			return;
		}

		m_DataContainer.Add(data);
	}

	/// <summary>
	/// Null when the car is not on sale.
	/// </summary>
	public EventCarSaleData GetData(int carIndex)
	{
		foreach (EventCarSaleData data in m_DataContainer)
		{
			if (data.carIndex == carIndex)
			{
				return data;
			}
		}
		return null;
	}

	protected List<EventCarSaleData> m_DataContainer = new List<EventCarSaleData>();
}
