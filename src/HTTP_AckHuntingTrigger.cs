/// <summary>
/// Hunting trigger acknowledged by a trade purchase reply; it keeps the reply it came with.
/// </summary>
public class HTTP_AckHuntingTrigger
{
	protected HTTP_TradeBuy m_Reply;

	public HTTP_AckHuntingTrigger(HTTP_TradeBuy reply)
	{
		m_Reply = reply;
	}
}
