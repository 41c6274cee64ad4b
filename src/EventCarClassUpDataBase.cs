using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class-up prices lowered while the event is active, one entry per class moved up to.
/// </summary>
public class EventCarClassUpDataBase : EventDataBaseBase
{
	/// <summary>
	/// A second entry for the same class is dropped with a warning.
	/// </summary>
	public void AddData(EventCarClassUpData data)
	{
		if (GetData(data.classType) != null)
		{
			Debug.LogWarning("Same is EventCarClassUpData classType");
			return;
		}

		m_DataContainer.Add(data);
	}

	/// <summary>
	/// Null when the class has no event price.
	/// </summary>
	public EventCarClassUpData GetData(CRSystem.eCarClassType classType)
	{
		foreach (EventCarClassUpData data in m_DataContainer)
		{
			if (data.classType == classType)
			{
				return data;
			}
		}
		return null;
	}

	protected List<EventCarClassUpData> m_DataContainer = new List<EventCarClassUpData>();
}
