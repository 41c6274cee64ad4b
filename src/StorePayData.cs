using System.Collections.Generic;

/// <summary>
/// One product sold for real money: its store name, the trophies it gives and its price in each
/// currency.
/// </summary>
public class StorePayData
{
	protected StorePayDataBase.eItemCode m_ItemCode;
	protected string m_ItemName;
	protected int m_TrophyCount;
	protected Dictionary<StorePayDataBase.ePriceCurrency, float> m_PriceData = new Dictionary<StorePayDataBase.ePriceCurrency, float>();

	public void Init(StorePayDataBase.eItemCode itemCode, string itemName, int trophyCount)
	{
		m_ItemCode = itemCode;
		m_ItemName = itemName;
		m_TrophyCount = trophyCount;
	}

	public void AddPriceData(StorePayDataBase.ePriceCurrency currency, float price)
	{
		m_PriceData[currency] = price;
	}

	/// <summary>
	/// 0 when the product has no price in that currency.
	/// </summary>
	public float GetPrice(StorePayDataBase.ePriceCurrency currency)
	{
		float price = 0.0f;
		m_PriceData.TryGetValue(currency, out price);
		return price;
	}

	public StorePayDataBase.eItemCode itemCode
	{
		get { return m_ItemCode; }
	}

	public string itemName
	{
		get { return m_ItemName; }
	}

	public int trophyCount
	{
		get { return m_TrophyCount; }
	}
}
