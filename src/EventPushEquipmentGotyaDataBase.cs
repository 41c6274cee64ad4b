/*
 * Maps car indexes to gacha keys. The event counts as active as soon as one entry is stored and
 * stays so until Clear.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventPushEquipmentGotyaDataBase : EventDataBaseBase
{
	
	//< CarIndex, PushEquipment >
	protected Dictionary<int, string> m_DataContainer = new Dictionary<int,string>();

	/// <summary>
	/// The first key stored for an index wins, and later ones only log a warning. An empty key is
	/// dropped without changing the flag.
	/// </summary>
	public void AddData(int idx, string gotyaIndex)
	{
		if (m_DataContainer.ContainsKey(idx))
		{
			Debug.LogWarning("failed same car index in container");
			return;
		}
		
		if( string.Compare(gotyaIndex, string.Empty) == 0 )
		{
			return;
		}
		
		m_DataContainer.Add(idx, gotyaIndex);

		isEventActive = true;
	}
	
	public string GetGotyaType(int idx)
	{
		if (!m_DataContainer.ContainsKey(idx))
		{
			return string.Empty;
		}
		
		return m_DataContainer[idx];
	}
	
	public void Clear()
	{
		m_DataContainer.Clear();
		isEventActive = false;		
	}
	
	
	public int GotyaCount
	{
		get { return m_DataContainer.Count; }
	}

}
