/*
 * Builds the previous time attack ranking request. Under timeattackReq it sends the shared token,
 * account sequence and channel code, plus a list of game server user IDs drawn from
 * SocialPlatformDataBase.
 */
using System.Collections.Generic;

namespace NetQuery
{
    // TimeAttackRanking
    public class PrevTimeAttackRanking : NetQueryData
    {
        // コンストラクタ.
        public PrevTimeAttackRanking()
        {
            SetupParam("/TimeAttack/previous/list/", new NetRecive.PrevTimeAttackRanking(), NetDispatcher.eHTTPMethodType.POST);
        }

        // 送信データ作成.
        public void BuildBody()
        {
            // サーバから取得したフレンド一覧情報を取得.
            List<SocialPlatformData.SocialPlatformFriendData> friendDataList =
                SocialPlatformDataBase.instance.friendDataList.appFriendList;

            // リクエストをJSON形式で作成.
            json.WriteObjectStart();
            {
                json.WritePropertyName("timeattackReq");
                json.WriteObjectStart();
                {
                    // 共通データの作成.
                    Generic_HTTP.PushToken( json );
                    Generic_HTTP.PushAccuntSeq( json );
                    // Adds the channel code through PushChannelCD, where the ladder queries write
                    // it by hand.
                    Generic_HTTP.PushChannelCD( json );

                    // GDサーバから取得するランキング情報データを作成.
                    json.WritePropertyName("friendsUserIds");
                    // The array always starts with the player's own ID, followed by each app
                    // friend in list order; with no friends it holds one element.
                    json.WriteArrayStart();
                    {
                        // 自分のIDを配列の先頭に入れる
                        json.Write( SocialPlatformDataBase.instance.userData.gameServerUserID );
                        // プレイヤーのIDを次々に追加
                        foreach( SocialPlatformData.SocialPlatformFriendData friendData in friendDataList )
                        {
                            json.Write(friendData.gameServerUserID);
                        }
                    }
                    json.WriteArrayEnd();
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
