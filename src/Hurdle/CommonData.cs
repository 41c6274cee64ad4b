/*
 * Reads a hurdle course's distance, loop count and rewind section ID as integers from one JSON
 * object; Build always reports success.
 */
using UnityEngine;

namespace Hurdle
{
	public class CommonData
	{
		public bool Build(JSONObject jsObject)
		{	
			m_Distance = jsObject.GetInt("Distance");

			m_LoopCount = jsObject.GetInt("LoopCount");
			
			m_RewindSectionID = jsObject.GetInt("RewindSectionID");
			
			return true;
		}


		public int GetDistance()
		{
			return m_Distance;
		}

		public int GetLoopCount()
		{
			return m_LoopCount;
		}

		public int GetRewindSectionID()
		{
			return m_RewindSectionID;
		}

		/// <summary>
		/// Distance is the upper bound that HurdleData.Build checks each hurdle position against.
		/// </summary>
		public int m_Distance;		
		public int m_LoopCount;		
		public int m_RewindSectionID;					
	}
}
