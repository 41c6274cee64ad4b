/// <summary>
/// Setting a reward type marks the event active; Clear returns both to inactive and 0.
/// </summary>
public class EventMillionPromotionDataBase : EventDataBaseBase
{
	protected int m_rewardType;

	public void SetRewardType(int rewardType)
	{
		m_rewardType = rewardType;
		isEventActive = true;
	}

	public int GetRewardType()
	{
		return m_rewardType;
	}

	public void Clear()
	{
		isEventActive = false;
		m_rewardType  = 0;
	}

}
