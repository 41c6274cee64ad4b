/*
 * Builds the bag status request, a characterReq object holding the shared token and account
 * sequence. NetRecive.InventoryInfo reads the reply as slot counts.
 */
namespace NetQuery
{
    // バッグ状況の取得.
    public class InventoryInfo : NetQueryData
    {
        // コンストラクタ.
        public InventoryInfo()
        {
            SetupParam("/user/character/inventory/info/", new NetRecive.InventoryInfo(), NetDispatcher.eHTTPMethodType.POST );
        }

        // リクエストの送信データ作成.
        public void BuildBody()
        {
            // リクエストをJSON形式で作成.
            json.WriteObjectStart();
            {
                // The body uses the characterReq wrapper and carries no fields beyond the common
                // ones.
                json.WritePropertyName("characterReq");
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
