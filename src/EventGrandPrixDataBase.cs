/// <summary>
/// Event store that adds a settable car index to the shared activity flag.
/// </summary>
public class EventGrandPrixDataBase : EventDataBaseBase
{
	public int carIndex
	{
		get { return m_CarIndex; }
		set { m_CarIndex = value; }
	}

	protected int m_CarIndex;
}
