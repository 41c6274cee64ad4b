// 글로벌 랭킹(래더) 정의
public class GlobalRankingDefine
{
	/// <summary>
	/// Ladder classes from the top; the server numbers them from 1 in this order. The names are
	/// also the tails of the class mark sprites ("GlobalRanking_Grade_" + name).
	/// </summary>
	public enum eClassType
	{
		Unknown = -1,

		Legend_S = 0,
		Legend_A,
		Legend_B,
		Legend_C,

		Diamond_A,
		Diamond_B,
		Diamond_C,

		Platinum_A,
		Platinum_B,
		Platinum_C,

		Gold_A,
		Gold_B,
		Gold_C,

		Silver_A,
		Silver_B,
		Silver_C,

		Bronze_A,
		Bronze_B,
		Bronze_C,

		Iron,

		MaxCount,
	}

	/// <summary>
	/// Roulettes bought with ladder points; the server numbers them from 1.
	/// </summary>
	public enum eRouletteType
	{
		NormalGotya = 0,

		MaxCount,
	}
}
