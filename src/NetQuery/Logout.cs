/*
 * Builds the logout request: a logoutReq object carrying only the shared token and account
 * sequence, posted to the logout path with NetRecive.Logout as the reply handler.
 */
namespace NetQuery
{
    // ログアウトデータ取得
    public class Logout : NetQueryData
    {
        // コンストラクタ.
        public Logout()
        {
            SetupParam("/user/auth/logout/", new NetRecive.Logout(), NetDispatcher.eHTTPMethodType.POST );
        }

        // 送信データ作成.
        public void BuildBody()
        {
            // リクエストをJSON形式で作成.
            json.WriteObjectStart();
            {
                json.WritePropertyName( "logoutReq" );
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
        /// Build adds nothing beyond BuildBody, so both produce the same body.
        /// </summary>
        public void Build()
        {
            // リクエストをJSON形式で作成.
            BuildBody();
        }

    }
}
