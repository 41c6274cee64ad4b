/*
 * Reads the ladder reward reply as a single int, rewardQuantity, taken from the top level of
 * jsonData with the eType name as its key.
 */
namespace NetRecive
{
    public class GlobalRankingResult : NetReciveData
    {
        // レスポンスに含まれるパラメータ情報のインデックス.
        public enum eType
        {
            rewardQuantity,         // 報酬により変動するポイント量.

            Count,
        };

        // コンストラクタ.
        public GlobalRankingResult()
        {

        }

        public int rewardQuantity
        {
            get
            {
                return jsonData.GetInt(GlobalRankingResult.eType.rewardQuantity.ToString());
            }
        }
    }
}
