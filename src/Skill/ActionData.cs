/*
 * Builds a skill action's result list from the ActionResultArray JSON array.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Skill
{
	public class ActionData
	{
		public bool Build(JSONObject jsObject)
		{	
			JSONObject[] ActionResultArray = jsObject.GetJSONArray("ActionResultArray");
			for (int i = 0; i < ActionResultArray.GetLength(0); i++)
			{
				JSONObject ActionResultJsonObject = ActionResultArray[i];
				
				ActionResultData actionResult = new ActionResultData();
				// A result whose Build fails is skipped rather than failing the whole action, and
				// list order follows the JSON array. Build itself always returns true.
				if (actionResult.Build(ActionResultJsonObject))
				{
					m_ActionResultDataList.Add(actionResult);
				}
			}
			
			return true;
		}		
		
		// 속성
		public List<ActionResultData> actionResultDataList
		{
			get{return m_ActionResultDataList;}
		}

		protected List<ActionResultData> m_ActionResultDataList = new List<ActionResultData>();
	}
}
