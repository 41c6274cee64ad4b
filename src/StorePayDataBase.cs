using System.Collections.Generic;

/// <summary>
/// The products sold for real money, as StorePayDataBaseBuilder lists them, and the currency
/// their prices are shown in.
/// </summary>
public class StorePayDataBase
{
	public enum ePriceCurrency
	{
		KRW,
		USD,
	}

	public enum eItemCode
	{
		ShopItem_1,
		ShopItem_2,
		ShopItem_3,
		ShopItem_4,
		ShopItem_5,
		ShopItem_6,
		Event_BuyUserRebuy,
		Event_NoneBuyUser,
	}

	protected static StorePayDataBase ms_Instance = null;

	public static StorePayDataBase instance
	{
		get
		{
			if(ms_Instance == null)
			{
				ms_Instance = new StorePayDataBase();
				StorePayDataBaseBuilder.Build(ms_Instance);
			}

			return ms_Instance;
		}
	}

	protected ePriceCurrency m_PriceCurrencyType = ePriceCurrency.KRW;
	protected List<StorePayData> m_DataList = new List<StorePayData>();

	public ePriceCurrency priceCurrencyType
	{
		get { return m_PriceCurrencyType; }
		set { m_PriceCurrencyType = value; }
	}

	public void AddData(StorePayData data)
	{
		m_DataList.Add(data);
	}

	/// <summary>
	/// Looks a product up by its store name (itemName); null when there is none.
	/// </summary>
	public StorePayData GetData(string itemName)
	{
		foreach(StorePayData data in m_DataList)
		{
			if(data.itemName == itemName)
				return data;
		}
		return null;
	}

	public StorePayData GetDataByItemCode(eItemCode itemCode)
	{
		foreach(StorePayData data in m_DataList)
		{
			if(data.itemCode == itemCode)
				return data;
		}
		return null;
	}
}
