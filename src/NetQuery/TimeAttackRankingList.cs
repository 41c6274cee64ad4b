namespace NetQuery
{
	/// <summary>
	/// This week's time attack ranking of the player and friends. The body is the one of
	/// PrevTimeAttackRanking; only the path and the reply differ.
	/// </summary>
	public class TimeAttackRankingList : PrevTimeAttackRanking
	{
		public TimeAttackRankingList()
		{
			SetupParam("/TimeAttack/current/list/", new NetRecive.TimeAttackRankingList(), NetDispatcher.eHTTPMethodType.POST);
		}
	}
}
