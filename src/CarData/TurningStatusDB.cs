using UnityEngine;

namespace CarData
{
	/// <summary>
	/// How much one tune level adds to each driving stat, the same for every car and class.
	/// </summary>
	public class TurningStatusDB
	{
		public bool Build(JSONObject jsObject)
		{
			m_MaxSpeed = jsObject.GetFloat("MaxSpeed");
			m_SpeedPerSecond = jsObject.GetFloat("SpeedPerSecond");
			m_NextSpeedPerSecond = jsObject.GetFloat("NextSpeedPerSecond");
			m_NextStepSpeed = jsObject.GetFloat("NextStepSpeed");
			m_OilMileage = jsObject.GetFloat("OilMileage");

			return true;
		}

		public float m_MaxSpeed;
		public float m_SpeedPerSecond;
		public float m_NextSpeedPerSecond;
		public float m_NextStepSpeed;
		public float m_OilMileage;
	}
}
