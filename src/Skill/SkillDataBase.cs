using System.Collections.Generic;
using UnityEngine;

namespace Skill
{
	// 스킬 데이터를 관리하는 컨테이너
	public class SkillDataBase : MonoBehaviour
	{
		private static SkillDataBase ms_Instance = null;
		/// <summary>
		/// The first access loads the prefab, keeps it across scene loads and parses the skill table
		/// named by its edit-mode path and file name.
		/// </summary>
		public static SkillDataBase instance
		{
			get
			{
				if (ms_Instance == null)
				{
					GameObject inst = GameObject.Instantiate(Resources.Load("DataBase/SkillDataBase")) as GameObject;
					GameObject.DontDestroyOnLoad(inst);
					ms_Instance = inst.GetComponent<SkillDataBase>();
					ms_Instance.LoadDataBase(new JSONDataLoaderFromAssetBundle());
				}

				return ms_Instance;
			}
		}

		/// <summary>
		/// A skill that fails to build is left out with an error; the rest still load.
		/// </summary>
		void LoadDataBase(IJSONDataLoader loader)
		{
			JSONObject jsonObject = loader.LoadJSON(m_EditModePath, m_Filename);
			JSONObject DBJsonObject = jsonObject.GetJSONObject("SkillDB");

			m_MaxSkillLevel = DBJsonObject.GetInt("MaxSkillLevel");

			JSONObject[] SkillArray = DBJsonObject.GetJSONArray("SkillList");
			for (int i = 0; i < SkillArray.Length; i++)
			{
				SkillData skillData = new SkillData();
				if (!skillData.Build(SkillArray[i]))
				{
					Debug.LogError("SkillData Build Failed");
					continue;
				}

				m_SkillDataContainer[skillData.index] = skillData;
			}
		}

		/// <summary>
		/// Null when no skill has this index.
		/// </summary>
		public SkillData GetSkillDataByIndex(int index)
		{
			SkillData skillData = null;
			m_SkillDataContainer.TryGetValue(index, out skillData);
			return skillData;
		}

		public string m_EditModePath = string.Empty;
		public string m_Filename = string.Empty;
		public int m_MaxSkillLevel;

		protected Dictionary<int, SkillData> m_SkillDataContainer = new Dictionary<int, SkillData>();
	}
}
