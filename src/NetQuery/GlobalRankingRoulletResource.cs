/*
 * Builds a roulette resource request under ladderReq containing only the token and account
 * sequence. It registers NetRecive.GlobalRankingRoulletResource, which defines no accessors of its
 * own, to receive the reply.
 */
using UnityEngine;

namespace NetQuery
{
    // GlobalRankingRoulletResource.
    public class GlobalRankingRoulletResource : NetQueryData
    {
        // コンストラクタ.
        public GlobalRankingRoulletResource()
        {
            // ガチャ情報
            NetRecive.GlobalRankingRoulletResource ranking_gotya = new NetRecive.GlobalRankingRoulletResource();

            // Posts to the same path as GlobalRankingInfo; only the response class differs.
            SetupParam("/ladder/reward/resource/get/", ranking_gotya, NetDispatcher.eHTTPMethodType.POST );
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
