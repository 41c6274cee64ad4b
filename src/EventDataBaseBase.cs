/// <summary>
/// Shared base that gives each event store a settable activity flag, false initially.
/// </summary>
public class EventDataBaseBase
{
	protected bool m_IsEventActive;

	public virtual bool isEventActive
	{
		get { return m_IsEventActive; }
		set { m_IsEventActive = value; }
	}
}
