using System.Collections.Generic;
using UnityEngine;

namespace CarData
{
	/// <summary>
	/// Gold price of a class-up, keyed by the class the car moves up to.
	/// </summary>
	public class UpgradeCostDB
	{
		public bool Build(JSONObject jsObject)
		{
			JSONObject[] ClassArray = jsObject.GetJSONArray("ClassList");
			for (int i = 0; i < ClassArray.Length; i++)
			{
				CRSystem.eCarClassType classType = CRSystem.GetCarClassType(ClassArray[i].GetString("ClassType"));
				if (classType == CRSystem.eCarClassType.MAX_COUNT_CLASS)
				{
					Debug.LogError("Invalid UpgradeCostDB ClassType");
					return false;
				}

				m_CostContainer[classType] = ClassArray[i].GetInt("Cost");
			}

			return true;
		}

		/// <summary>
		/// A class with no row costs 0.
		/// </summary>
		public int GetUpgradeCost(CRSystem.eCarClassType nextClassType)
		{
			int cost = 0;
			m_CostContainer.TryGetValue(nextClassType, out cost);
			return cost;
		}

		protected Dictionary<CRSystem.eCarClassType, int> m_CostContainer = new Dictionary<CRSystem.eCarClassType, int>();
	}
}
