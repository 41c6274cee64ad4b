/// <summary>
/// A premium car on sale: its car index, sale trophy price and the discount shown.
/// </summary>
public class EventCarSaleData
{
	public void Init(int carIndex, int trophyCost, int salePercentage)
	{
		m_CarIndex = carIndex;
		m_TrophyCost = trophyCost;
		m_SalePercentage = salePercentage;
	}

	public int carIndex
	{
		get { return m_CarIndex; }
	}

	public int trophyCost
	{
		get { return m_TrophyCost; }
	}

	public int salePercentage
	{
		get { return m_SalePercentage; }
	}

	protected int m_CarIndex;
	protected int m_TrophyCost;
	protected int m_SalePercentage;
}
