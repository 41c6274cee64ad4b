/*
 * Builds one hurdle section from JSON: its ID plus the hurdles listed under HurdleDataGroup, each
 * of which HurdleData builds.
 */
using System;
using System.Collections;
using UnityEngine;


namespace Hurdle
{
	public class HurdleSectionData
	{
		public bool Build(JSONObject jsObject)
		{
			m_SectionID = jsObject.GetInt("SectionID");
			
			JSONObject[] HurdleDataArray = jsObject.GetJSONArray("HurdleDataGroup");
			for(int i = 0; i < HurdleDataArray.GetLength(0); i++)
			{
				HurdleData hurdleData = new HurdleData();
				JSONObject hurdleJsonObject = HurdleDataArray[i];
				
				// Stops at the first hurdle that fails and reports false; hurdles added before it
				// remain in the list.
				if (!hurdleData.Build(hurdleJsonObject))
				{
					Debug.LogError("HurdleData Build Failed");
					return false;	
				}
				
				m_HurdleDataGroup.Add(hurdleData);
			}
			
			return true;
		}
		
		
		public int GetSectionID()
		{
			return m_SectionID;
		}

		public int GetHurdleDataCount()
		{
			return m_HurdleDataGroup.Count;
		}
		
		public HurdleData GetHurdleDataAt(int Index)
		{
			// Entries are stored untyped, and the as cast yields a HurdleData because Build adds
			// only that type.
			return m_HurdleDataGroup[Index] as HurdleData;
		}		
	

		public int m_SectionID;
		public ArrayList m_HurdleDataGroup = new ArrayList();	
	
	}
}
