/*
 * Builds the request that fetches a roulette result. Callers pass the roulette type and an ID, and
 * the body sends them under ladderResultReq together with the token, account sequence and a fixed
 * channel code.
 */
namespace NetQuery
{
    // GlobalRankingRouletteResult.
    public class GlobalRankingRouletteResult : NetQueryData
    {
        // コンストラクタ.
        public GlobalRankingRouletteResult()
        {
            NetRecive.GlobalRankingRouletteResult ranking_gotya = new NetRecive.GlobalRankingRouletteResult();
            SetupParam("/ladder/roulette/result/get/", ranking_gotya, NetDispatcher.eHTTPMethodType.POST );
        }

        // 送信データ作成
        public void BuildBody(int type, string ruletteID)
        {
            // リクエストをJSON形式で作成.
            json.WriteObjectStart();
            {
                json.WritePropertyName("ladderResultReq");
                json.WriteObjectStart();
                {
                    // 共通データの作成.
                    Generic_HTTP.PushToken(json);
                    Generic_HTTP.PushAccuntSeq(json);

                    json.WritePropertyName("channelCd");
                    json.Write("003");
                    
                    // The ruletteID argument is sent unchanged under the key channelId, and type
                    // goes under rouletteType.
                    json.WritePropertyName("channelId");
                    json.Write(ruletteID);

                    json.WritePropertyName("rouletteType");
                    json.Write(type);
                }
                json.WriteObjectEnd();
            }
            json.WriteObjectEnd();
        }

        /// <summary>
        /// Build just forwards both arguments to BuildBody, so either call yields the same body.
        /// </summary>
        public void Build(int type, string ruletteID)
        {
            // リクエストをJSON形式で作成.
            BuildBody(type, ruletteID);
        }
    }
}
