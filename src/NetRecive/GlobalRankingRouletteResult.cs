/*
 * Exposes the roulette result reply as read-only properties, each reading one top-level key named
 * after an eType member. Point counts, the product number and the product type are read as ints,
 * while gold, trophy and the result sequence are read as longs. Nothing is cached, and there are
 * no bounds checks because no arrays are involved.
 */
namespace NetRecive
{
    public class GlobalRankingRouletteResult : NetReciveData
    {
        // レスポンスに含まれるパラメータ情報のインデックス.
        public enum eType
        {
            /// <summary>
            /// Renaming any of these members changes the key read from the reply, because each
            /// property passes the name through ToString.
            /// </summary>
            deductPoint,                  // 消化ポイント.
            remainPoint,                  // 消化後ポイント.

            remainGoldAmount,             // 所持取得金額.
            remainTrophyCount,            // 所持取得Trophy.
            getGold,                      // 獲得金
            getTrophy,                    // 獲得Trophy

            rouletteResultSeq,            // ガチャ連番
            productNo,                    // ガチャの当たった品物
            productType,                  // プロダクトの種別.

            Count,
        };

        // コンストラクタ.
        public GlobalRankingRouletteResult()
        {

        }

        // 消化ポイントの取得.
        public int deductPoint
        {
            get
            {
                return jsonData.GetInt(GlobalRankingRouletteResult.eType.deductPoint.ToString());
            }
        }

        // 消化後ポイントの取得.
        public int remainPoint
        {
            get
            {
                return jsonData.GetInt(GlobalRankingRouletteResult.eType.remainPoint.ToString());
            }
        }

        // 所持取得金額の取得.
        public long remainGoldAmount
        {
            get
            {
                // Gold and trophy values use GetLong, so totals beyond the int range are kept;
                // narrowing them to int at the call site would lose that.
                return jsonData.GetLong(GlobalRankingRouletteResult.eType.remainGoldAmount.ToString());
            }
        }

        // 所持trophyの取得.
        public long remainTrophyCount
        {
            get
            {
                return jsonData.GetLong(GlobalRankingRouletteResult.eType.remainTrophyCount.ToString());
            }
        }

        // 獲得金の取得.
        public long getGold
        {
            get
            {
                return jsonData.GetLong(GlobalRankingRouletteResult.eType.getGold.ToString());
            }
        }

        // 獲得trophyの取得.
        public long getTrophy
        {
            get
            {
                return jsonData.GetLong(GlobalRankingRouletteResult.eType.getTrophy.ToString());
            }
        }
        // ルーレット結果連番.
        public long rouletteResultSeq
        {
            get
            {
                // The sequence is a long here, the same type GlobalRankingProductList uses for its
                // rouletteResultSeq.
                return jsonData.GetLong(GlobalRankingRouletteResult.eType.rouletteResultSeq.ToString());
            }
        }

        // ルーレット結果 アイテム品番.
        public int productNo
        {
            get
            {
                // productNo and productType come back as ints straight from the reply.
                return jsonData.GetInt(GlobalRankingRouletteResult.eType.productNo.ToString());
            }
        }

        // プロダクトの種別を取得.
        public int productType
        {
            get
            {
                return jsonData.GetInt(GlobalRankingRouletteResult.eType.productType.ToString());
            }
        }
    }
}
