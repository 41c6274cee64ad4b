/// <summary>
/// Car id for the tire gift event; 0 until it is set.
/// </summary>
public class EventTireGiftDataBase : EventDataBaseBase
{
	public int eventCarID
	{
		get { return m_EventCarID; }
		set { m_EventCarID = value;}
	}

	protected int m_EventCarID;
}
