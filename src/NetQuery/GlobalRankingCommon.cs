/*
 * Builds the request for the player's own ladder information. It posts to the path set in the
 * constructor and parses the reply into NetRecive.GlobalRankingCommon.
 */
namespace NetQuery
{
    // RankingInfo.
    public class GlobalRankingCommon : NetQueryData
    {
        // コンストラクタ.
        public GlobalRankingCommon()
        {
            // ランキング共通情報.
            SetupParam("/ladder/get/myInfo/", new NetRecive.GlobalRankingCommon(), NetDispatcher.eHTTPMethodType.POST );
        }

        // 送信データ作成.
        public void BuildBody()
        {
            // リクエストをJSON形式で作成.
            json.WriteObjectStart();
            {
                // Only the token and account sequence go under ladderReq. Each WriteObjectStart
                // here is closed by the matching WriteObjectEnd below, which keeps the JSON
                // balanced.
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

        public void Build()
        {
            // リクエストをJSON形式で作成.
            BuildBody();
        }

    }
}
