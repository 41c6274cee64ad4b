/*
 * Builds the request for ladder class reward information. The constructor binds the path and a
 * NetRecive.GlobalRankingInfo, and Build emits a ladderReq object with the token and account
 * sequence.
 */
namespace NetQuery
{
    // ランキングポイント情報リクエスト.
    public class GlobalRankingInfo : NetQueryData
    {
        // コンストラクタ.
        public GlobalRankingInfo()
        {
            // GlobalRankingRoulletResource posts to this same path but registers a different
            // response class.
            SetupParam("/ladder/reward/resource/get/", new NetRecive.GlobalRankingInfo(), NetDispatcher.eHTTPMethodType.POST );
        }

        // リクエストの送信データ作成.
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

        public void Build()
        {
            // リクエストをJSON形式で作成.
            BuildBody();
        }

    }
}
