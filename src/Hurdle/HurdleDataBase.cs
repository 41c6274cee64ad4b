using System;
using System.Collections;
using UnityEngine;


namespace Hurdle
{
	// 허들 데이터를 관리하는 컨테이너 
	public class HurdleDataBase : MonoBehaviour
	{
		private static HurdleDataBase ms_Instance = null;
		/// <summary>
		/// The first access loads a prefab, keeps it across scene loads and parses the DB.
		/// </summary>
		public static HurdleDataBase instance
		{
			get
			{
				if (ms_Instance == null)
				{
					GameObject inst = GameObject.Instantiate(Resources.Load("DataBase/HurdleDataBase")) as GameObject;
					GameObject.DontDestroyOnLoad(inst);
					ms_Instance = inst.GetComponent<HurdleDataBase>();
					// Common data is parsed before the sections because HurdleData.Build checks
					// positions against its distance.
					ms_Instance.LoadDataBae();
				}
				
				return ms_Instance;
			}
		}
		
		public void LoadDataBae()
		{
			// A guest has no session key to open the downloaded data base: it reads the game's own
			// copy, as the other data bases are read.
			JSONObject jsonObject = CRSystem.instance.isGuestLogin ? new JSONDataLoaderFromAssetBundle().LoadJSON(m_EditModePath, m_Filename)
				: new JSONObject(AssetBundleManager.instance.GetResourceDBFile("HurdleDB"));
			JSONObject DBJsonObject = jsonObject.GetJSONObject("HurdleDB");

			// CommonData 불러오기
			// HurdleSectionGroup 헤더를 제외하면 CommonData 는 하나 밖에 없음 
			JSONObject CommonDataJsonObject = DBJsonObject.GetJSONObject("CommonData");
			m_CommonData.Build(CommonDataJsonObject);
			
			// HurdleSectionGroup 불러오기 
			JSONObject[] HurdleSectionGroupArray = DBJsonObject.GetJSONArray("HurdleSectionGroup");
			for(int i = 0; i < HurdleSectionGroupArray.GetLength(0); i++)
			{
				HurdleSectionData hurdleSectionData = new HurdleSectionData();
				JSONObject hurdleSectionJsonObject = HurdleSectionGroupArray[i];

				// One bad section stops the load; sections already added stay and later ones are
				// never read.
				if (!hurdleSectionData.Build(hurdleSectionJsonObject))
				{
					Debug.LogError("HurdleSectionData Build Failed");
					return;	
				}
				
				m_HurdleSectionGroup.Add(hurdleSectionData);
			}

		}
		
		
		public CommonData GetCommonData()
		{
			return m_CommonData;
		}
		
		public int GetSectionGroupCount()
		{
			return m_HurdleSectionGroup.Count;
		}
		
		/// <summary>
		/// Throws when the index is out of range.
		/// </summary>
		public HurdleSectionData GetSectionGroupAt(int Index)
		{
			return m_HurdleSectionGroup[Index] as HurdleSectionData;
		}
		
		
		public string m_EditModePath = string.Empty;
		public string m_Filename = string.Empty;		
		public CommonData m_CommonData = new CommonData();		
		public ArrayList m_HurdleSectionGroup = new ArrayList();	
		
	}
}
