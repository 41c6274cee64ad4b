/*
 * Builds the roulette resource request under ladderReq with only the shared token and account
 * sequence, and the reply is parsed by NetRecive.GlobalRankingGotyaInfo.
 */
using UnityEngine;

namespace NetQuery
{
    // GlobalRankingGotyaInfo.
    public class GlobalRankingGotyaInfo : NetQueryData
    {
        // コンストラクタ.
        public GlobalRankingGotyaInfo()
        {
            // ガチャ情報
            NetRecive.GlobalRankingGotyaInfo ranking_gotya = new NetRecive.GlobalRankingGotyaInfo();
            // The response object is created first so its IsReloadSkipping flag can be set to
            // false before SetupParam registers it with this query.
            ranking_gotya.IsReloadSkipping = false;
            SetupParam("/ladder/roulette/resource/", ranking_gotya, NetDispatcher.eHTTPMethodType.POST );
        }

        // 送信データ作成.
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
