using System.Collections.Generic;

/// <summary>
/// Trophies paid back for a traded car, per class and per tune level of each stat, as the
/// server's compensation list gives them.
/// </summary>
public class TradeCarValueDB
{
	private static TradeCarValueDB ms_Instance = null;

	public static TradeCarValueDB instance
	{
		get
		{
			if (ms_Instance == null)
			{
				ms_Instance = new TradeCarValueDB();
			}

			return ms_Instance;
		}
	}

	/// <summary>
	/// Replaces every table; a later row for the same class or level wins.
	/// </summary>
	public void Create(HTTP_TradeBuyValueList packet)
	{
		m_ClassValue.Clear();
		m_AccelValue.Clear();
		m_SpeedValue.Clear();
		m_SkillValue.Clear();
		m_FuleCostValue.Clear();

		for (int i = 0; i < packet.carsCount; i++)
		{
			m_ClassValue[packet.carClass(i)] = packet.carClassValue(i);
			m_AccelValue[packet.carAccel(i)] = packet.carAccelValue(i);
			m_SpeedValue[packet.carSpeed(i)] = packet.carSpeedValue(i);
			m_SkillValue[packet.carSkill(i)] = packet.carSkillValue(i);
			m_FuleCostValue[packet.carFuleCost(i)] = packet.carFuleCostValue(i);
		}
	}

	protected Dictionary<string, int> m_ClassValue = new Dictionary<string, int>();
	protected Dictionary<int, int> m_AccelValue = new Dictionary<int, int>();
	protected Dictionary<int, int> m_SpeedValue = new Dictionary<int, int>();
	protected Dictionary<int, int> m_SkillValue = new Dictionary<int, int>();
	protected Dictionary<int, int> m_FuleCostValue = new Dictionary<int, int>();
}
