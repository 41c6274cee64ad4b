/*
 * Parses the login reply and hands its session values to HTTP.instance. Some values sit at the top
 * level of jsonData, while registration, week, present, purchase, award and account data sit in
 * the nested result object. When result is absent, those getters return false or "6", or leave
 * state untouched. OnJsonData also counts SVC_1002 error replies in a static counter shared by
 * every Login instance until ResetWithDrawalFailCount clears it, and SetLoginInfo copies the
 * token, key, IV and account sequence once the reply has been parsed.
 */
using UnityEngine;

namespace NetRecive
{
    public class Login : NetReciveData
    {
        // レスポンスに含まれるパラメータ情報のインデックス.
        public enum eType
        {
            // [lastModified] パラメータは無視する.

            cryptoKey,              // 暗号化鍵.
            initialVector,          // 初期ベクトル.

            blockExpire,            // ブロック有効期限(YYYYMMDD).

            /// <summary>
            /// result names the nested object. accountSeq through purchased, plus awardYN, are read
            /// from it, while cryptoKey, initialVector, blockExpire, securityToken, the attend
            /// fields and presentTypeCd are read from the top level.
            /// </summary>
            result,                 // 処理結果サブパラメータ
            accountSeq,             // アカウント連番.
            registered,             // 新規登録の場合はtrue

            takeTrophy,             // trophyを貰った場合trueを送信
            newWeek,                // 週跨ぎ判断
            newWeekStart,           // 新しく開始したウィークNoを送信
            newPresent,             // プレゼントの有無
            purchased,              // 課金の有無

            attend_resultCode,      // 出席ボーナス結果
            securityToken,          // セキュリティトークン
            attend_ivalue,          // 皿の取得数
            awardYN,                // utage抽選があるかどうか

            presentTypeCd,          // プレゼント種別

            MaxCount,
        };

        // コンストラクタ.
        public Login()
        {
        }

        // ブロック有効期限.
        public string blockExpire
        {
            get
            {
                // blockExpire is returned as the raw string from the reply; no date parsing is
                // done.
                return jsonData.GetString( Login.eType.blockExpire.ToString() );
            }
        }
		// 処理結果サブパラメータ.
		public JSONObject result
		{
			get
			{
				// Fetched anew on every access, so each getter below that checks result looks it
				// up twice.
				return jsonData.GetJSONObject( Login.eType.result.ToString() );
			}
		}
        // 新規登録か.

        public bool registered
        {
            get
            {
                if( result != null )
                {
                    return result.GetBoolean(Login.eType.registered.ToString());
                }
                return false;
            }
        }

        /// <summary>
        /// trophyを貰ったかどうか
        /// </summary>
        public bool takeTrophy
        {
            get
            {
                if( result != null )
                {
                    return result.GetBoolean(Login.eType.takeTrophy.ToString());
                }
                return false;
            }
        }

        /// <summary>
        /// 週跨ぎか
        /// </summary>
        public bool newWeek
        {
            get
            {
                if( result != null )
                {
                    return result.GetBoolean(Login.eType.newWeek.ToString());
                }
                return false;
            }
        }        
        
        public string newWeekStart
        {
            get
            {
                if( result != null )
                {
                    return result.GetString(Login.eType.newWeekStart.ToString());
                }
                // Without a result object this returns the fixed string "6" rather than an empty
                // one.
                return "6";
            }
        }

        /// <summary>
        /// プレゼントの有無
        /// </summary>
        public bool newPresent
        {
            get
            {
                if( result != null )
                {
                    return result.GetBoolean(Login.eType.newPresent.ToString());
                }
                return false;
            }
        }

        /// <summary>
        /// 課金したかどうか
        /// </summary>
        public bool purchased
        {
            get
            {
                if( result != null )
                {
                    return result.GetBoolean(Login.eType.purchased.ToString());
                }
                return false;
            }
        }

        /// <summary>
        /// 出席ボーナス結果
        /// </summary>
        public int attend_resultCode
        {
            get
            {
                // Read from the top level, not from result, so it does not depend on the null
                // check the other flags use.
                return jsonData.GetInt(Login.eType.attend_resultCode.ToString());
            }
        }

        /// <summary>
        /// 受け取ったトロフィー数を返す.
        /// </summary>
        public int attend_ivalue
        {
            get
            {
                return jsonData.GetInt(Login.eType.attend_ivalue.ToString());
            }
        }

        /// <summary>
        /// Logins refused in a row because the account is being withdrawn (SVC_1002), counted as
        /// their replies arrive.
        /// </summary>
        protected static int ms_WithDrawalFailCount = 0;

        public override bool OnJsonData(JSONObject jsonData)
        {
            bool result = base.OnJsonData(jsonData);
            // errorCode is checked only after base.OnJsonData has run, and the base result is
            // returned unchanged whether or not the count goes up.
            if (errorCode == "SVC_1002")
            {
                ms_WithDrawalFailCount++;
            }
            return result;
        }

        /// <summary>
        /// Clears the count once the player has been offered to cancel the withdrawal.
        /// </summary>
        public void ResetWithDrawalFailCount()
        {
            ms_WithDrawalFailCount = 0;
        }

        public void _SetLoginInfo()
        {
            // ここでトークンの書き換え.
            HTTP.instance.preSecurityToken = jsonData.GetLong( Login.eType.securityToken.ToString() );

            // The session token is copied from preSecurityToken, so this assignment must stay
            // after the line above.
            HTTP.instance.token = HTTP.instance.preSecurityToken;
            
            // 暗号化鍵の取得.
            HTTP.instance.cryptoKey = jsonData.GetString( Login.eType.cryptoKey.ToString() );

            // 初期ベクトル.
            HTTP.instance.initialVector = jsonData.GetString( Login.eType.initialVector.ToString() );

            // アカウント連番.
            if( result != null )
            {
                // Without a result object, the account sequence on HTTP.instance keeps its
                // previous value.
                HTTP.instance.accountSeq = result.GetLong( Login.eType.accountSeq.ToString() );
            }
        }

        /// <summary>
        /// 抽選があるかどうか
        /// </summary>
        public bool awardYN
        {
            get
            {
                if( result != null )
                {
                    return result.GetBoolean( Login.eType.awardYN.ToString() );
                }
                return false;
            }
        }

        /// <summary>
        /// プレゼント種別を取得
        /// </summary>
        public string presentTypeCD
        {
            get
            {
                return jsonData.GetString(Login.eType.presentTypeCd.ToString() );
            }
        }

        public void SetLoginInfo()
        {
            // Public wrapper that runs _SetLoginInfo unchanged.
            _SetLoginInfo();
        }
    }
}
