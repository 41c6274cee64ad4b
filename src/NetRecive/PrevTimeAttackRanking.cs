namespace NetRecive
{
	/// <summary>
	/// Last week's time attack ranking, laid out as this week's.
	/// </summary>
	public class PrevTimeAttackRanking : TimeAttackRankingList
	{
		public PrevTimeAttackRanking()
		{
		}
	}
}
