namespace NetQuery
{
	/// <summary>
	/// 글로벌 랭킹 뽑기
	/// </summary>		
	public class GlobalRankingGotya : NetQueryData
	{
		public GlobalRankingGotya ()
		{
			
		}
		
		/// <summary>
		/// Nothing to fill; the request has no parameters.
		/// </summary>
		public void Build ()
		{
		}
	}
}
