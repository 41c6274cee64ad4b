/*
 * Builds the ladder reward request: a ladderReq object with the shared token and account sequence,
 * posted to the reward path. The reply is read by NetRecive.GlobalRankingResult for its
 * rewardQuantity.
 */
namespace NetQuery
{
    // ランキング報酬検索.
    public class GlobalRankingResult : NetQueryData
    {
        // コンストラクタ.
        public GlobalRankingResult()
        {
            SetupParam("/ladder/reward/", new NetRecive.GlobalRankingResult(), NetDispatcher.eHTTPMethodType.POST);
        }

        // 送信データ作成
        public void BuildBody()
        {
            // リクエストをJSON形式で作成.
            json.WriteObjectStart();
            {
                json.WritePropertyName( "ladderReq" );
                json.WriteObjectStart();
                {
                    // 共通データの作成.
                    Generic_HTTP.PushToken( json );
                    Generic_HTTP.PushAccuntSeq( json );
                }
                json.WriteObjectEnd();
            }
            json.WriteObjectEnd();
        }

        /// <summary>
        /// Takes no arguments, because all request data comes from Generic_HTTP.
        /// </summary>
        public void Build()
        {
            // リクエストをJSON形式で作成.
            BuildBody();
        }
    }
}
