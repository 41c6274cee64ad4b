/*
 * Builds the request for roulette winner information. The body wraps only the token and account
 * sequence in a ladderAgreeReq object, and the reply is parsed by
 * NetRecive.GlobalRankingProductList.
 */
using UnityEngine;

namespace NetQuery
{
    // GlobalRankingProductList.
    public class GlobalRankingProductList : NetQueryData
    {
        // コンストラクタ.
        public GlobalRankingProductList()
        {
            // ガチャ情報
            NetRecive.GlobalRankingProductList ranking_gotya = new NetRecive.GlobalRankingProductList();
            SetupParam("/ladder/roulette/winner/info/", ranking_gotya, NetDispatcher.eHTTPMethodType.POST );
        }

        // 送信データ作成.
        public void BuildBody()
        {
            // リクエストをJSON形式で作成.
            json.WriteObjectStart();
            {
                // The wrapper key here is ladderAgreeReq, not the ladderReq used by the other
                // ladder queries.
                json.WritePropertyName("ladderAgreeReq");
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
