namespace NetRecive
{
	/// <summary>
	/// 글로벌 랭킹 뽑기
	/// </summary>		
	public class GlobalRankingGotya : NetReciveData 
	{
		/// <summary>
		/// Count names the point value in the reply.
		/// </summary>
		public enum eType
		{
			Count = 0,	// 포인트 수치
		}
		public GlobalRankingGotya () : base ()
		{	
		}
	}
}
