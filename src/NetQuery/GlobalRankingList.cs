/*
 * Builds the request for the ranking list of the player's ladder group. Unlike the plain ladder
 * queries, it reads the class and group from GlobalRankingDataBase's common data and adds them to
 * ladderReq with a fixed channel code.
 */
namespace NetQuery
{
    // RankingInfo.
    public class GlobalRankingList : NetQueryData
    {
        // コンストラクタ.
        public GlobalRankingList()
        {
            // ランキングリスト.
            SetupParam("/ladder/get/myGroup/", new NetRecive.GlobalRankingList(), NetDispatcher.eHTTPMethodType.POST );
        }

        // 送信データ作成.
        public void BuildBody()
        {
            // The common data is read before any JSON is written, so it must be available whenever
            // Build is called.
            GlobalRankingCommonData commondata = GlobalRankingDataBase.instance.GetCommonData();

            // リクエストをJSON形式で作成.
            json.WriteObjectStart();
            {
                json.WritePropertyName( "ladderReq" );
                json.WriteObjectStart();
                {
                    // 共通データの作成.
                    Generic_HTTP.PushToken( json );
                    Generic_HTTP.PushAccuntSeq( json );

                    json.WritePropertyName( "channelCd" );
                    json.Write("003");

                    json.WritePropertyName("ladderClassNo");
                    // The class enum is sent one higher than its value, so an m_eClassType of 0
                    // goes out as ladderClassNo 1.
                    json.Write((int)commondata.m_eClassType + 1);

                    json.WritePropertyName("ladderGroupNo");
                    json.Write(commondata.m_GroupNum);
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
