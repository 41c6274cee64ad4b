/// <summary>
/// The random driver the player holds, if any; it is given up after one race while attached.
/// </summary>
public class RandomDriverData
{
	public void Init(DriverData driverData, bool isAttached)
	{
		m_DriverData = driverData;
		m_IsAttached = isAttached;
	}

	public void Attach(bool isAttached)
	{
		m_IsAttached = isAttached;
	}

	public void Clear()
	{
		m_DriverData = null;
		m_IsAttached = false;
	}

	public bool isHave
	{
		get { return m_DriverData != null; }
	}

	public bool isAttached
	{
		get { return m_IsAttached; }
	}

	public DriverData driverData
	{
		get { return m_DriverData; }
	}

	protected DriverData m_DriverData = null;
	protected bool m_IsAttached = false;
}
