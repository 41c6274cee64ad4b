/*
 * Reads the group ranking reply, a groupList array with one entry per listed player, through
 * per-index getters that each call _IsInvalid first. The nickname and picture URL arrive encrypted
 * and are decrypted with Aes using the class's key and IV constants. The car number is shifted
 * down by one, and the other fields are returned as read. A failed check returns an empty string,
 * -1, 0 or true depending on the getter, and the lowercase methods at the end forward to the Get
 * versions.
 */
using UnityEngine;

namespace NetRecive
{
    public class GlobalRankingList : NetReciveData
    {
        // レスポンスに含まれるパラメータ情報のインデックス.
        public enum eType
        {
            /// <summary>
            /// groupList is the top-level array key; every other name is a field of one of its
            /// entries.
            /// </summary>
            groupList,                    // 指定クラスグループ情報.

            channelUserId,                // 脱獄先チャンネルのユーザ連番.
            nickName,                     // ニックネーム.
            pictureUrl,                   // 自分の顔画像のURL
            carNo,                        // 自分の選択している車両図鑑番号.
            carClass,                     // 車クラス
            score,                        // スコア.
            useSkillList,                 // アイテム図鑑番号.
            isProfileDisplayAgreement,    // ゲッター称号フラグ.

            Count,
        };

        // 復号用の鍵.
        private const string gKey = "YOUR_AES_KEY";
        // 復号用の初期ベクトル.
        private const string gIv = "YOUR_AES_IV";

        // コンストラクタ.
        public GlobalRankingList()
        {

        }

        public JSONObject[] groupList
        {
            get
            {
                return jsonData.GetJSONArray(GlobalRankingList.eType.groupList.ToString());
            }
        }

        // ルーレットをした方のUserIDを取得.
        public string GetChannelUserId(int index)
        {
            if (!_IsInvalid(index))
            {
                return string.Empty;
            }
            return groupList[index].GetString(GlobalRankingList.eType.channelUserId.ToString());
        }

        // ニックネームを取得.
        public string GetNickName(int index)
        {
            if (!_IsInvalid(index))
            {
                return string.Empty;
            }
            // The stored string is decrypted before it is returned, and a new Aes is built on
            // every call, so each nickname read repeats the setup.
            string data = groupList[index].GetString(GlobalRankingList.eType.nickName.ToString());
            Aes decrypt = new Aes(gKey, gIv);
            return decrypt.Decrypt(data);
        }
        
        // 対象の方の画像のURLを取得.
        public string GetPictureUrl(int index)
        {
            if (!_IsInvalid(index))
            {
                return string.Empty;
            }
            // Decrypted the same way as the nickname, with the same key and IV.
            string data = groupList[index].GetString(GlobalRankingList.eType.pictureUrl.ToString());
            Aes decrypt = new Aes(gKey, gIv);
            return decrypt.Decrypt(data);
        }

        // 選択している車両図鑑番号を取得.
        public int carNo(int index)
        {
            if (!_IsInvalid(index))
            {
                return -1;
            }
            // The server number is shifted down by one, so a carNo of 5 comes back as 4; an
            // out-of-range index returns -1 without the shift.
            return groupList[index].GetInt(GlobalRankingList.eType.carNo.ToString()) - 1;
        }

        // 車クラスを取得.
        public string GetCarClass(int index)
        {
            if (!_IsInvalid(index))
            {
                return string.Empty;
            }
            return groupList[index].GetString(GlobalRankingList.eType.carClass.ToString());
        }

        // スコアを取得.
        public int score(int index)
        {
            if (!_IsInvalid(index))
            {
                // Unlike carNo, an out-of-range index returns 0 here.
                return 0;
            }
            return groupList[index].GetInt(GlobalRankingList.eType.score.ToString());
        }

        // アイテム図鑑番号(配列)を取得.
        public string GetUseSkillList(int index)
        {
            if (!_IsInvalid(index))
            {
                return string.Empty;
            }
            // The skill list is returned as the raw string from the entry and is not split or
            // decrypted.
            return groupList[index].GetString(GlobalRankingList.eType.useSkillList.ToString());
        }

        // ゲッター称号フラグを取得.
        public bool isProfileDisplayAgreement(int index)
        {
            // ない場合はtrueで返す.
            if (!_IsInvalid(index))
            {
                // This is the only getter in this class whose failed check yields true rather than
                // an empty or negative value.
                return true;
            }
            return groupList[index].GetBoolean(GlobalRankingList.eType.isProfileDisplayAgreement.ToString());
        }

        /// <summary>
        /// 範囲外チェック.
        /// </summary>
        /// <param name="index"></param>
        /// <returns>範囲内ならtrue</returns>
        protected bool _IsInvalid(int index)
        {          
            // Example: with five players, indexes 0 to 4 pass, while index 5 logs the warning and
            // returns false.
            if (groupList.Length <= index)
            {
                Debug.LogWarning("invelid index");
                return false;
            }

            return true;
        }

        // 他と合わせるため
        /// <summary>チャンネルのUserIDを取得: channelUserId</summary>
        /// <param name="index">index.</param>
        public string channelUserId(int index) { return this.GetChannelUserId(index); }

        // 他と合わせるため
        /// <summary>ニックネームを取得: nickName</summary>
        /// <param name="index">index.</param>
        public string nickName(int index) { return this.GetNickName(index); }

        // 他と合わせるため
        /// <summary>対象ユーザの顔写真URLを取得: pictureUrl</summary>
        /// <param name="index">index.</param>
        public string pictureUrl(int index) { return this.GetPictureUrl(index); }

        // 他と合わせるため
        /// <summary>車クラスを取得: carClass</summary>
        /// <param name="index">index.</param>
        public string carClass(int index) { return this.GetCarClass(index); }

        // 他と合わせるため
        /// <summary>アイテム図鑑番号を取得: useSkillList</summary>
        /// <param name="index">index.</param>
        public string useSkillList(int index) { return this.GetUseSkillList(index); }
    }
}
