/// <summary>
/// The event price of moving a car up to one class, with the discount shown.
/// </summary>
public class EventCarClassUpData
{
	public void Init(CRSystem.eCarClassType classType, int cost, int salePercentage)
	{
		m_ClassType = classType;
		m_Cost = cost;
		m_SalePercentage = salePercentage;
	}

	public CRSystem.eCarClassType classType
	{
		get { return m_ClassType; }
	}

	public int cost
	{
		get { return m_Cost; }
	}

	public int salePercentage
	{
		get { return m_SalePercentage; }
	}

	protected CRSystem.eCarClassType m_ClassType = CRSystem.eCarClassType.MAX_COUNT_CLASS;
	protected int m_Cost;
	protected int m_SalePercentage;
}
