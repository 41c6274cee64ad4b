using UnityEngine;

namespace CarData
{
	// 차량 데이터를 관리하는 컨테이너
	public class CarDataBase : MonoBehaviour
	{
		private static CarDataBase ms_Instance = null;
		/// <summary>
		/// The first access loads the prefab, keeps it across scene loads and parses the car table
		/// named by its edit-mode path and file name.
		/// </summary>
		public static CarDataBase instance
		{
			get
			{
				if (ms_Instance == null)
				{
					GameObject inst = GameObject.Instantiate(Resources.Load("DataBase/CarDataBase")) as GameObject;
					GameObject.DontDestroyOnLoad(inst);
					ms_Instance = inst.GetComponent<CarDataBase>();
					ms_Instance.LoadDataBase(new JSONDataLoaderFromAssetBundle());
				}

				return ms_Instance;
			}
		}

		/// <summary>
		/// The four parts are independent; a part that fails logs an error and keeps what it read.
		/// </summary>
		void LoadDataBase(IJSONDataLoader loader)
		{
			JSONObject jsonObject = loader.LoadJSON(m_EditModePath, m_Filename);
			JSONObject DBJsonObject = jsonObject.GetJSONObject("CarDB");

			if (!m_InfoDB.Build(DBJsonObject.GetJSONObject("InfoDB")))
				Debug.LogError("CarDB InfoDB Build Failed");

			if (!m_TurningStatusDB.Build(DBJsonObject.GetJSONObject("TurningStatusDB")))
				Debug.LogError("CarDB TurningStatusDB Build Failed");

			if (!m_TurningCostDB.Build(DBJsonObject.GetJSONObject("TurningCostDB")))
				Debug.LogError("CarDB TurningCostDB Build Failed");

			if (!m_UpgradeCostDB.Build(DBJsonObject.GetJSONObject("UpgradeCostDB")))
				Debug.LogError("CarDB UpgradeCostDB Build Failed");
		}

		public InfoDB infoDB
		{
			get { return m_InfoDB; }
		}

		public TurningStatusDB turningStatusDB
		{
			get { return m_TurningStatusDB; }
		}

		public TurningCostDB turningCostDB
		{
			get { return m_TurningCostDB; }
		}

		public UpgradeCostDB upgradeCostDB
		{
			get { return m_UpgradeCostDB; }
		}

		public string m_EditModePath = string.Empty;
		public string m_Filename = string.Empty;

		protected InfoDB m_InfoDB = new InfoDB();
		protected TurningStatusDB m_TurningStatusDB = new TurningStatusDB();
		protected TurningCostDB m_TurningCostDB = new TurningCostDB();
		protected UpgradeCostDB m_UpgradeCostDB = new UpgradeCostDB();
	}
}
