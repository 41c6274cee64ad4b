using System.Collections.Generic;
using UnityEngine;

namespace EquipItem
{
	// 장비 데이터를 관리하는 컨테이너
	public class EquipItemDataBase : MonoBehaviour
	{
		/// <summary>
		/// Gacha prices and the price of more inventory space.
		/// </summary>
		public class EquipItemCost
		{
			public int GotchaGold;
			public int GotchaTrophy;
			public int ExtendInvenTrophy;
		}

		/// <summary>
		/// Gold paid for selling an item, indexed by its grade.
		/// </summary>
		public class SellCostDB
		{
			public int[] m_SellCost = new int[(int)EquipItemDefines.eItemGrade.MAX_COUNT_GRADE];
		}

		private static EquipItemDataBase ms_Instance = null;
		/// <summary>
		/// The first access loads the prefab, keeps it across scene loads and parses the equipment
		/// table named by its edit-mode path and file name.
		/// </summary>
		public static EquipItemDataBase instance
		{
			get
			{
				if (ms_Instance == null)
				{
					GameObject inst = GameObject.Instantiate(Resources.Load("DataBase/EquipItemDataBase")) as GameObject;
					GameObject.DontDestroyOnLoad(inst);
					ms_Instance = inst.GetComponent<EquipItemDataBase>();
					ms_Instance.LoadDataBase(new JSONDataLoaderFromAssetBundle());
				}

				return ms_Instance;
			}
		}

		/// <summary>
		/// Options are read before the items, which point at their main option by index. A row
		/// that fails to build is left out with an error.
		/// </summary>
		void LoadDataBase(IJSONDataLoader loader)
		{
			JSONObject jsonObject = loader.LoadJSON(m_EditModePath, m_Filename);
			JSONObject DBJsonObject = jsonObject.GetJSONObject("EquipItemDB");

			JSONObject costJsonObject = DBJsonObject.GetJSONObject("EquipItemCost");
			m_EquipItemCost.GotchaGold = costJsonObject.GetInt("GotchaGold");
			m_EquipItemCost.GotchaTrophy = costJsonObject.GetInt("GotchaTrophy");
			m_EquipItemCost.ExtendInvenTrophy = costJsonObject.GetInt("ExtendInvenTrophy");

			// One price per grade, in grade order S, A, B, C.
			int[] sellCost = DBJsonObject.GetIntArray("SellCost");
			for (int i = 0; i < sellCost.Length && i < m_SellCostDB.m_SellCost.Length; i++)
			{
				m_SellCostDB.m_SellCost[i] = sellCost[i];
			}

			JSONObject[] MainOptionArray = DBJsonObject.GetJSONArray("MainOptionList");
			for (int i = 0; i < MainOptionArray.Length; i++)
			{
				MainOption mainOption = new MainOption();
				if (!mainOption.Build(MainOptionArray[i]))
				{
					Debug.LogError("MainOption Build Failed");
					continue;
				}
				m_MainOptionContainer[mainOption.Index] = mainOption;
			}

			JSONObject[] SubOptionArray = DBJsonObject.GetJSONArray("SubOptionList");
			for (int i = 0; i < SubOptionArray.Length; i++)
			{
				SubOption subOption = new SubOption();
				if (!subOption.Build(SubOptionArray[i]))
				{
					Debug.LogError("SubOption Build Failed");
					continue;
				}
				m_SubOptionContainer[subOption.index] = subOption;
			}

			JSONObject[] ItemArray = DBJsonObject.GetJSONArray("EquipItemList");
			for (int i = 0; i < ItemArray.Length; i++)
			{
				EquipItemData itemData = new EquipItemData();
				if (!itemData.Build(ItemArray[i], this))
				{
					Debug.LogError("EquipItemData Build Failed");
					continue;
				}
				m_EquipItemContainer[itemData.index] = itemData;
			}
		}

		/// <summary>
		/// Null when no item has this index.
		/// </summary>
		public EquipItemData GetEquipItemDataByIndex(int index)
		{
			EquipItemData itemData = null;
			m_EquipItemContainer.TryGetValue(index, out itemData);
			return itemData;
		}

		public MainOption GetMainOptionByIndex(int index)
		{
			MainOption mainOption = null;
			m_MainOptionContainer.TryGetValue(index, out mainOption);
			return mainOption;
		}

		/// <summary>
		/// Null when no sub option has this index; the server sends 0 for none.
		/// </summary>
		public SubOption GetSubOptionByIndex(int index)
		{
			SubOption subOption = null;
			m_SubOptionContainer.TryGetValue(index, out subOption);
			return subOption;
		}

		public string m_EditModePath = string.Empty;
		public string m_Filename = string.Empty;

		public EquipItemCost m_EquipItemCost = new EquipItemCost();
		public SellCostDB m_SellCostDB = new SellCostDB();

		protected Dictionary<int, MainOption> m_MainOptionContainer = new Dictionary<int, MainOption>();
		protected Dictionary<int, SubOption> m_SubOptionContainer = new Dictionary<int, SubOption>();
		protected Dictionary<int, EquipItemData> m_EquipItemContainer = new Dictionary<int, EquipItemData>();
	}
}
