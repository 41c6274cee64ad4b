/*
 * Builds the login request. Unlike the other queries it pushes no stored token, and instead writes
 * the caller's user ID, access token, channel ID, channel code and register flag directly into
 * loginReq.
 */
using UnityEngine;


namespace NetQuery
{
    // ログインデータ取得
    public class Login : NetQueryData
    {
        // コンストラクタ.
        public Login()
        {
            SetupParam("/user/auth/login/", new NetRecive.Login(), NetDispatcher.eHTTPMethodType.POST );
        }
        
        // リクエストの送信データ作成.
        public void Build( string userId, string accessToken, string channelId, string channelCd, bool register)
        {
            // リクエストをJSON形式で作成.
            json.WriteObjectStart();
            {
                json.WritePropertyName( "loginReq" );
                json.WriteObjectStart();
                {
                    json.WritePropertyName( "userId" );
                    json.Write(userId);
                    json.WritePropertyName( "accessToken" );
                    json.Write(accessToken);
                    json.WritePropertyName( "channelId" );
                    json.Write(channelId);
                    json.WritePropertyName( "channelCd" );
                    json.Write(channelCd);
                    json.WritePropertyName( "register" );
                    json.Write(register);
                }

                // The debug log runs before loginReq is closed, but it only writes to the console
                // and does not change the body.
                if( Glocalization.instance.spec.isDebugLog )
                {
                    Debug.Log( "send login packet" );
                }
                
                json.WriteObjectEnd();
            }
            json.WriteObjectEnd();
        }


    }
}
