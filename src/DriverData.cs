using UnityEngine;

/// <summary>
/// One row of the driver table. The server knows a driver by its server index, the art and the
/// race by its client index.
/// </summary>
public class DriverData
{
	public bool Build(JSONObject jsObject)
	{
		m_ServerIndex = jsObject.GetLong("ServerIndex");
		m_ClientIndex = jsObject.GetInt("ClientIndex");
		m_DriverName = jsObject.GetString("DriverName");
		m_Cost = jsObject.GetLong("Cost");

		m_IsRandom = jsObject.GetBoolean("IsRandom");
		m_RandomIndex = jsObject.GetLong("RandomIndex");
		m_IsHidden = jsObject.GetBoolean("IsHidden");
		m_IsVisibleStore = jsObject.GetBoolean("IsVisibleStore");

		m_SynergyCar = jsObject.GetInt("SynergyCar");
		m_SynergyType = jsObject.GetInt("SynergyType");
		m_SynergyValue = jsObject.GetFloat("SynergyValue");

		return m_DriverAbility.Build(jsObject.GetJSONObject("DriverAbility"));
	}

	public long serverIndex { get { return m_ServerIndex; } }
	public int clientIndex { get { return m_ClientIndex; } }
	public string driverName { get { return m_DriverName; } }

	/// <summary>
	/// Trophy price in the driver store.
	/// </summary>
	public long cost { get { return m_Cost; } }

	/// <summary>
	/// A random driver is drawn with gold and sent to the server by its random index.
	/// </summary>
	public bool isRandom { get { return m_IsRandom; } }
	public long randomIndex { get { return m_RandomIndex; } }
	public bool isHidden { get { return m_IsHidden; } }
	public bool isVisibleStore { get { return m_IsVisibleStore; } }

	/// <summary>
	/// The car index the synergy applies to, or -1; type 1 is a fixed bonus score, type 2 a
	/// bonus rate.
	/// </summary>
	public int synergyCar { get { return m_SynergyCar; } }
	public int synergyType { get { return m_SynergyType; } }
	public float synergyValue { get { return m_SynergyValue; } }

	public DriverAbility driverAbility { get { return m_DriverAbility; } }

	protected long m_ServerIndex;
	protected int m_ClientIndex;
	protected string m_DriverName;
	protected long m_Cost;
	protected bool m_IsRandom;
	protected long m_RandomIndex;
	protected bool m_IsHidden;
	protected bool m_IsVisibleStore;
	protected int m_SynergyCar = -1;
	protected int m_SynergyType;
	protected float m_SynergyValue;
	protected DriverAbility m_DriverAbility = new DriverAbility();
}
