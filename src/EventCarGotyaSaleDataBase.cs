/// <summary>
/// Event trophy prices of the car chance (gotya) and of its retry.
/// </summary>
public class EventCarGotyaSaleDataBase : EventDataBaseBase
{
	public void Set(int trophyCost, int retryTrophyCost)
	{
		m_TrophyCost = trophyCost;
		m_RetryTrophyCost = retryTrophyCost;
	}

	public int trophyCost
	{
		get { return m_TrophyCost; }
		set { m_TrophyCost = value; }
	}

	public int retryTrophyCost
	{
		get { return m_RetryTrophyCost; }
		set { m_RetryTrophyCost = value; }
	}

	protected int m_TrophyCost;
	protected int m_RetryTrophyCost;
}
