/*
 * Describes the present-list request. The constructor binds the POST path and a NetRecive.GiftList
 * that parses the reply, and Build writes the body into the json writer.
 */
namespace NetQuery
{
    // プレゼント一覧データ取得
    public class GiftList : NetQueryData
    {
        // コンストラクタ.
        public GiftList()
        {
            SetupParam("/tire/present/list/", new NetRecive.GiftList(), NetDispatcher.eHTTPMethodType.POST);
        }

        // 送信データ作成.
        public void BuildBody()
        {
            // リクエストをJSON形式で作成.
            json.WriteObjectStart();
            {
                // The body is one object holding a tireReq object, and that object carries only
                // the shared token and account sequence.
                json.WritePropertyName("tireReq");
                json.WriteObjectStart();
                {
                    // 共通データの作成.
                    Generic_HTTP.PushToken(json);
                    Generic_HTTP.PushAccuntSeq(json);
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
