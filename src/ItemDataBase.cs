using System.Collections.Generic;
using UnityEngine;

// 아이템 번호 테이블: 서버가 보내는 아이템 번호를 아이템 코드로 바꾼다
public class ItemDataBase : MonoBehaviour
{
	private static ItemDataBase ms_Instance = null;
	/// <summary>
	/// The first access loads the prefab, keeps it across scene loads and parses the item table
	/// named by its edit-mode path and file name.
	/// </summary>
	public static ItemDataBase inst
	{
		get
		{
			if (ms_Instance == null)
			{
				GameObject go = GameObject.Instantiate(Resources.Load("DataBase/ItemDataBase")) as GameObject;
				GameObject.DontDestroyOnLoad(go);
				ms_Instance = go.GetComponent<ItemDataBase>();
				ms_Instance.LoadDataBase(new JSONDataLoaderFromResource());
			}

			return ms_Instance;
		}
	}

	/// <summary>
	/// Each row maps one server item number to the item codes it stands for: a shop item to its
	/// own code, a tool box draw to the tool box items it holds. Unknown code names are skipped.
	/// </summary>
	void LoadDataBase(IJSONDataLoader loader)
	{
		JSONObject jsonObject = loader.LoadJSON(m_EditModePath, m_Filename);
		JSONObject DBJsonObject = jsonObject.GetJSONObject("ItemDB");

		JSONObject[] ItemArray = DBJsonObject.GetJSONArray("ItemList");
		for (int i = 0; i < ItemArray.Length; i++)
		{
			int randomIndex = ItemArray[i].GetInt("RandomIndex");
			string[] codeNames = ItemArray[i].GetStringArray("ItemCodes");

			List<CRSystem.eItemCode> codeList = new List<CRSystem.eItemCode>();
			for (int j = 0; j < codeNames.Length; j++)
			{
				CRSystem.eItemCode itemCode = _GetItemCode(codeNames[j]);
				if (itemCode == CRSystem.eItemCode.MAX_COUNT_ITEM_CODE)
				{
					Debug.LogError("Invalid ItemDB ItemCode : " + codeNames[j]);
					continue;
				}
				codeList.Add(itemCode);
			}

			m_ItemCodeContainer[randomIndex] = codeList;
		}
	}

	protected CRSystem.eItemCode _GetItemCode(string str)
	{
		for (int i = (int)CRSystem.eItemCode.BestOil; i < (int)CRSystem.eItemCode.MAX_COUNT_ITEM_CODE; i++)
		{
			if (((CRSystem.eItemCode)i).ToString() == str)
			{
				return (CRSystem.eItemCode)i;
			}
		}
		return CRSystem.eItemCode.MAX_COUNT_ITEM_CODE;
	}

	/// <summary>
	/// Gives a new list each call; a number the table does not hold gives an empty list.
	/// </summary>
	public void GetItemIndexFromRandomIndex(int randomIndex, out List<CRSystem.eItemCode> itemCodeList)
	{
		itemCodeList = new List<CRSystem.eItemCode>();

		List<CRSystem.eItemCode> codeList = null;
		if (m_ItemCodeContainer.TryGetValue(randomIndex, out codeList))
		{
			itemCodeList.AddRange(codeList);
		}
	}

	public string m_EditModePath = string.Empty;
	public string m_Filename = string.Empty;

	protected Dictionary<int, List<CRSystem.eItemCode>> m_ItemCodeContainer = new Dictionary<int, List<CRSystem.eItemCode>>();
}
