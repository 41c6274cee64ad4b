using System.Collections.Generic;
using UnityEngine;

namespace CarData
{
	/// <summary>
	/// Gold price of the next tune step, by class, stat and current tune level.
	/// </summary>
	public class TurningCostDB
	{
		/// <summary>
		/// Each class row holds one price list per stat; entry n is the price of going from level n
		/// to n+1.
		/// </summary>
		public bool Build(JSONObject jsObject)
		{
			JSONObject[] ClassArray = jsObject.GetJSONArray("ClassList");
			for (int i = 0; i < ClassArray.Length; i++)
			{
				CRSystem.eCarClassType classType = CRSystem.GetCarClassType(ClassArray[i].GetString("ClassType"));
				if (classType == CRSystem.eCarClassType.MAX_COUNT_CLASS)
				{
					Debug.LogError("Invalid TurningCostDB ClassType");
					return false;
				}

				int[][] costArray = new int[(int)CRSystem.eTurningType.MaxCount][];
				for (int type = 0; type < (int)CRSystem.eTurningType.MaxCount; type++)
				{
					costArray[type] = ClassArray[i].GetIntArray(((CRSystem.eTurningType)type).ToString());
				}

				m_CostContainer[classType] = costArray;
			}

			return true;
		}

		/// <summary>
		/// A level past the end of the list, as at the top tune level, or a class with no row
		/// costs 0.
		/// </summary>
		public int GetTurningCost(CRSystem.eCarClassType classType, CRSystem.eTurningType turningType, int level)
		{
			int[][] costArray = null;
			if (!m_CostContainer.TryGetValue(classType, out costArray))
			{
				return 0;
			}

			int[] costs = costArray[(int)turningType];
			if (costs == null || level < 0 || level >= costs.Length)
			{
				return 0;
			}

			return costs[level];
		}

		protected Dictionary<CRSystem.eCarClassType, int[][]> m_CostContainer = new Dictionary<CRSystem.eCarClassType, int[][]>();
	}
}
