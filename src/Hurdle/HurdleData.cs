/*
 * Reads one hurdle's type name, position, Y rotation, layer and lane list from JSON, and rejects
 * the hurdle if it sits at or beyond the course distance.
 */
using System;
using UnityEngine;


// 하나의 Section 이 여러개의 Hurdle 이 있을 수 있음 

namespace Hurdle
{
	public class HurdleData
	{
		public bool Build(JSONObject jsObject)
		{
			m_TypeName = jsObject.GetString("Type");
			m_Position = jsObject.GetInt("Position");
			m_RotationY = jsObject.GetInt("RotateY");
			m_Layer = jsObject.GetInt("Layer");
			m_LaneArray = jsObject.GetIntArray("LaneArray");
			
			// 유효성 체크 
			if (m_Position >= HurdleDataBase.instance.GetCommonData().GetDistance())
			{
				// With a Distance of 1000, Position 999 passes and 1000 fails. The bound comes
				// from HurdleDataBase.instance, so its CommonData must already be built. The
				// fields read above stay set even when this check fails.
				Debug.LogError("Invalid HurdleDB HurdleData Position");
				return false;
			}

			return true;
		}		
		
		
		public int GetPosition()
		{
			return m_Position;
		}
		
		public int GetRotateY()
		{
			return m_RotationY;
		}		
		
		public int GetLayer()
		{
			return m_Layer;
		}
		
		public string GetTypeName()
		{
			return m_TypeName;
		}
				
		public int[] GetLaneArray()
		{
			return m_LaneArray;
		}
		
		public string m_TypeName;
		public int m_Position;		
		public int m_RotationY;		
		public int m_Layer;
		public int[] m_LaneArray;
	}
}
